/*
 * Angry skeleton built on BossMonsterScipt that steps through the Wait, Move and Attack values of
 * Sta. Its first action switches to running and widens ActionRage to AttackRange. A later
 * qualifying frame plays the attack clip and schedules the idle fade. MonsterMove runs it toward
 * lower x at MoveSpeed while moving or attacking and, after death, carries the knockback arc until
 * DestroyTime runs out and stars are spawned.
 */
using UnityEngine;

public class Skeleton_angryScript : BossMonsterScipt {


	public override void StatusSet () {
		base.StatusSet ();
		HP = 5;
		Anime [RunName].speed = 1.5f;
		Anime [AttackName].speed = 2.0f;
	}
	
	public override bool MonsterAction () {
		// Wait switches to running and widens the trigger distance to AttackRange; only the next
		// qualifying frame attacks.
		if(Sta == State.Wait){
			Sta = State.Move;
			AnimeNameNow = RunName;
			Anime.CrossFade(AnimeNameNow,CroosFadeTime);
			ActionRage = AttackRange;
		}
		else if(Sta == State.Move && AnimeNameNow != AttackName){
			Sta = State.Attack;
			AnimeNameNow = AttackName;
			Anime.CrossFade(AttackName,CroosFadeTime);
			//攻撃モーション後に走るステートにつっこむ
			float Rest = (Anime[AnimeNameNow].length / Anime[AnimeNameNow].speed) - CroosFadeTime;
			Invoke ("CroosFadeIdleAnime",Rest);
			return true;
		}
		
		return false;
	}
	
	float MoveSpeed = 5.0f;
	float WarpDis = 5.0f;
	public override void MonsterMove () {
		
		if(Sta == State.Move || Sta == State.Attack  ||  (DeathFlag && DestroyTime > 0 )){
			//モンスターのコントローラ情報
			CharacterController MonsterCharacterController = GetComponent<CharacterController>();
			
			//縦
			float SpeedYWrite = 0;
			//横
			float SpeedXWrite = -MoveSpeed;
			
			//死亡時のフラグ
			if(DeathFlag){
				//ダメージを受けた時のスピードを蓄える
				SpeedY -= MoveScipt.Gravity * Time.deltaTime;
				SpeedYWrite = SpeedY;
				// When dead, the x speed follows 1.5 times the player's current speed, and a
				// further 1.3 times for a boss; for example, 6 becomes 9, or 11.7 for a boss.
				SpeedXWrite = MoveScipt.MoveSpeedNow * DamageAnimeRate  ;
				if(BOSSFlag){
					SpeedXWrite *= 1.3f;
				}
				DestroyTime -= Time.deltaTime;
			}
			
			
			//走る速度
			Vector3 AngryMoveSpeed = new Vector3 (SpeedXWrite,SpeedYWrite,0);
			
			//移動開始
			MonsterCharacterController.Move(AngryMoveSpeed*Time.deltaTime);
			
			// Once Master.UnityChan is more than WarpDis ahead in x, a boss warps and any other
			// skeleton is destroyed. For example, a player at x 12 and a skeleton at x 6 give a
			// gap of 6, which is over 5.
			if(Master.UnityChan.transform.position.x - transform.position.x > WarpDis){
				if(BOSSFlag){
					Warp();
				}
				else{
					Destroy(gameObject);
				}
			}
		}
		//スター生成
		else if (DeathFlag && !StarSetFlag){
			StarSetFlag = true;
			//スター出したよ
			StarSet ();
		}
	}
	
	
	public override void Damage (){
		// A hit while Sta is State.Damage does nothing here. Any other hit multiplies MoveSpeed by
		// 1.5 (5 becomes 7.5) before the base Damage runs.
		if(Sta != State.Damage){
			MoveSpeed *= 1.5f;
			base.Damage ();
		}
		
	}
	
	
}
