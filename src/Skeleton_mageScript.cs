/*
 * A mage monster that, once within ActionRage of the player, alternates two timers. When the warp
 * timer expires, UpDownWarp runs: a boss hops to another of three lanes and drops balls ahead. Any
 * mage then plays its attack animation and arms the 0.45 s attack timer. When that expires,
 * MonsterAction spawns the attack effect and re-arms the warp timer to 3 s, which closes the
 * cycle. MonsterMove keeps pace with the player while bobbing vertically, handles the death fall
 * and star drop, and warps or removes the mage once it falls behind.
 */
using UnityEngine;

public class Skeleton_mageScript : BossMonsterScipt
{
	
	public enum AttackState
	{
		IceBall,
		FireBall,
		GroundWoodHit,
		ShieldLeaves
	}
	
	public float WarpWaitTime;
	public float AttackWaitTime;
	public int UpDownPoint;
	public AttackState AtkSta;
	private float SpeedYNow;
	public readonly float WARPWAITTIME = 3.0f;
	/// <summary>
	/// Distance behind the player after which MonsterMove warps a boss or destroys a non-boss.
	/// </summary>
	private float WarpDis = 5.0f;
	/// <summary>
	/// SpeedBorder and MoveSpeedYRate shape the vertical bob: the speed ramps by the rate each move
	/// step until it passes ±SpeedBorder, then reverses.
	/// </summary>
	private readonly float SpeedBorder = 0.9f;
	private readonly float MoveSpeedYRate = 0.025f;
	private bool UpMoveFlag = true;
	
	public override void StatusSet() {
		base.StatusSet();
		HP = 8;
		ActionRage = 8.5f;
		// A short initial delay, so the first warp follows almost as soon as the player comes
		// within range.
		WarpWaitTime = 0.1f;
		AttackWaitTime = 0;
		UpDownPoint = 0;
		
		AttackName = "attack_slash";
		IdleName = "idle_shakes";
		RunName = "idle_shakes";
		DefaultAnimeName = RunName;
		Sta = State.Move;
	}
	
	public override void Update() {
		StopJudge();
		if (StopFlag) return;
		// It acts only while less than ActionRage ahead of the player. Each pass runs only one of
		// the two timers, with the warp timer taking priority, and neither once it is dead.
		if (transform.position.x - Master.UnityChan.transform.position.x < ActionRage) {
			if (!DeathFlag && WarpWaitTime > 0) {
				WarpWaitTime -= Time.deltaTime;
				if (WarpWaitTime <= 0) {
					UpDownWarp();
				}
			} else if (!DeathFlag && AttackWaitTime > 0) {
				AttackWaitTime -= Time.deltaTime;
				if (AttackWaitTime <= 0) {
					MonsterAction();
				}
			}
			MonsterMove();
		}
	}
	
	public override bool MonsterAction() {
		WarpWaitTime = WARPWAITTIME;
		if (BOSSFlag) {
			// The integer Random.Range excludes its upper bound, so 0 to 3 covers all four
			// attacks. A non-boss keeps whatever AtkSta it already has.
			AtkSta = (AttackState)Random.Range(0, 4);
		}
		
		int num = 1;
		if (AtkSta == AttackState.ShieldLeaves) {
			num = 2;
		}
		for (int i = 0; i < num; i++) {
			Vector3 pos = transform.position;
			pos.y += 0.55f;
			pos.x += MoveScipt.MoveSpeedNow * 0.1f;
			// By default the effect appears just above the mage. Ground and leaf attacks are
			// placed relative to the player instead.
			if (AtkSta == AttackState.GroundWoodHit) {
				pos = Master.UnityChan.transform.position;
				pos.x += MoveScipt.MoveSpeedNow * 0.7f;
				pos.z = 4.8f;
			}else if (AtkSta == AttackState.ShieldLeaves) {
				pos = Master.UnityChan.transform.position;
				// Leaves land 0 to 5.99 units past the player's projected position, on a height of
				// 0, 2.1 or 4.2 (one of the three lanes).
				pos.x += MoveScipt.MoveSpeedNow * 1.0f + Random.Range(0, 600) * 0.01f;
				pos.y = Random.Range(0, 3) * 2.1f;
			}
			// The prefab and sound paths are built from the enum name, so each AttackState needs
			// matching Effect/ and SE/ resources.
			Instantiate(Resources.Load("Effect/" + AtkSta.ToString()), pos, Quaternion.identity);
		}
		Master.SEPlay("SE/" + AtkSta.ToString());
		return true;
	}
	
	public override void MonsterMove() {
		CharacterController controller = GetComponent<CharacterController>();
		float x = 0;
		// Stars drop once, after the death timer has run out. StarSetFlag prevents a second drop.
		if (DeathFlag && (!StarSetFlag) && DestroyTime <= 0) {
			StarSetFlag = true;
			StarSet();
		} else if (Sta == State.Move || Sta == State.Attack || (DeathFlag && DestroyTime > 0)) {
			x = MoveScipt.MoveSpeedNow;
			if (DeathFlag) {
				// While dying, it falls under gravity at half the player's speed. SpeedYNow takes
				// the fall speed, because the bob below is skipped once dead.
				SpeedY -= MoveScipt.Gravity * Time.deltaTime;
				SpeedYNow = SpeedY;
				x = MoveScipt.MoveSpeedNow * 0.5f;
				DestroyTime -= Time.deltaTime;
			}
			if (Master.UnityChan.transform.position.x - transform.position.x > WarpDis) {
				if (BOSSFlag) {
					Warp();
				} else {
					Destroy(gameObject);
				}
			}
		}
		if (!(StopFlag || DeathFlag)){
			// Bob example: starting at 0 and rising 0.025 per call, it takes 37 calls to pass 0.9
			// (0.925), and then it starts falling. The step is per call, not scaled by time.
			if (UpMoveFlag && SpeedYNow > SpeedBorder) {
				UpMoveFlag = false;
			} else if (!UpMoveFlag && SpeedYNow < -SpeedBorder) {
				UpMoveFlag = true;
			}
			if (UpMoveFlag) {
				SpeedYNow += MoveSpeedYRate;
			} else {
				SpeedYNow -= MoveSpeedYRate;
			}
		}
		
		Vector3 moveDirection = new Vector3(x, SpeedYNow, 0);
		controller.Move(moveDirection * Time.deltaTime);
	}
	
	public void UpDownWarp() {//上下
		if (BOSSFlag) {
			Vector3 pos = transform.position;
			int SaveUpDownPoint = UpDownPoint;
			// Re-rolls until a different lane among 0 to 2 comes up, so a warp always moves. Going
			// from lane 0 to lane 2 shifts y by 4.2.
			while (UpDownPoint == SaveUpDownPoint) {
				UpDownPoint = Random.Range(0, 3);
			}
			pos.y += 2.1f * (UpDownPoint - SaveUpDownPoint);
			transform.position = pos;
			Vector3 WarpEffectPos = transform.position;
			WarpEffectPos.y += 0.5f;
			GameObject WarpEffect = (GameObject)Instantiate(Resources.Load("Effect/WarpElect"), WarpEffectPos, Quaternion.identity);
			// Parented so that the effect follows the mage while it plays.
			WarpEffect.transform.parent = transform;
			
			Destroy(WarpEffect, WarpEffect.particleSystem.duration + WarpEffect.particleSystem.startLifetime);
			Master.SEPlay("SE/WarpElect");
			
			for (int i = 0;i < 3;i++) {
				// Values 31 to 99 pass, so each lane has a 69 in 100 chance of a ball placed 10 to
				// 14.99 units ahead.
				if (Random.Range(0, 100) > 30) {
					Vector3 BallPos = transform.position;
					BallPos.y = 0.4f + i * 2.1f;
					BallPos.x += 10 + Random.Range(0, 500) * 0.01f;
					Instantiate(Resources.Load("Prefab/Item/Ball"), BallPos, Quaternion.identity);
				}
			}
		}
		
		// This part also runs for non-bosses, which skip the lane hop but still charge and attack
		// 0.45 s later.
		AnimeNameNow = AttackName;
		Anime.CrossFade(AnimeNameNow);
		Master.SEPlay("SE/Charge");
		AttackWaitTime = 0.45f;
		
		// The idle return is timed to the end of the clip, less the cross-fade and
		// AnimationTimeNow. CancelInvoke first drops any pending invoke on this component, such as
		// an earlier idle return.
		float time = (Anime[AnimeNameNow].length / Anime[AnimeNameNow].speed) - CroosFadeTime - AnimationTimeNow;
		CancelInvoke();
		Invoke("CroosFadeIdleAnime", time);
	}
	
	public override void Damage() {
		if (BOSSFlag) {
			Master.SEPlay("SE/DAMAGED01");
			Vector3 pos = transform.position;
			GameObject hitEffect = (GameObject)Instantiate(Resources.Load("Effect/DAMAGED01"), pos, Quaternion.identity);
			hitEffect.transform.parent = transform;
			Destroy(hitEffect, hitEffect.particleSystem.duration + hitEffect.particleSystem.startLifetime);
			// Only a boss counts down HP here. Other mages use the base damage handling.
			HP--;
			if (HP <= 0) {
				Death();
			} else {
				AnimeNameNow = DamageName;
				Anime.Play(AnimeNameNow);
				float time = (Anime[AnimeNameNow].length / Anime[AnimeNameNow].speed) - CroosFadeTime - AnimationTimeNow;
				Invoke("CroosFadeIdleAnime", time);
			}
		} else {
			base.Damage();
		}
	}
}
