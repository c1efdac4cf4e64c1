/*
 * Base enemy behaviour for a character that mirrors Master's pause flag each frame, watches the x
 * distance to the Master.UnityChan object and calls the overridable MonsterAction when that object
 * is in range. Awake fills in defaults and looks up Master and MoveScipt. Start then calls the
 * overridable StatusSet, so subclasses can overwrite those defaults. Once Damage sets DeathFlag,
 * Update runs DeathMove instead: the object is knocked along an arc under MoveScipt.Gravity for
 * DestroyTime seconds, and then StarSet runs once, spawning effects and stars and destroying the
 * object. Invoke timers handle the animation stop and the return to idle, and pausing cancels any
 * pending timer.
 */
using UnityEngine;

public class MonsterScript : MonoBehaviour {

	public GameMasterScript Master;
	public UnityChanMoveScipt MoveScipt;			//ユニティちゃんの情報を取得する為の変数

	/// <summary>
	/// Upper bound of the x gap to Master.UnityChan in ActionJudge; Start or StatusSet in
	/// subclasses widen it.
	/// </summary>
	public float ActionRage;						//アクションを起こす距離

	public int StartNum;							//モンスターが死んだ時に出すスターの個数

	public string IdleName;							//モンスターのIdle時のモーション名	
	public string DeathName;						//モンスターの死亡時のモーション名
	public string AttackName;						//モンスターの攻撃時のモーション名
	public string RunName;							//モンスターの走り時のモーション名
	public string DefaultAnimeName;					//モンスターの待機(ポーズ)モーション名

	public float DeathStartTime;					//死亡アニメーションの開始時間
	public float DeathEndTime;						//死亡アニメーションモーション終了定地時間
	/// <summary>
	/// Multiplies the jump speed and current speed from MoveScipt to give the knockback in Damage;
	/// for example, a current speed of 6 becomes an x speed of 9.
	/// </summary>
	public readonly float DamageAnimeRate = 1.5f;	//モンスターが倒され吹き飛んでくるモーションの速度

	public Animation Anime;							//キャラクター達の動作全てを管理	
	public bool StopFlag;							//このオブジェクトの静止判定
	public bool ActionFlag;							//アクションを起こすフラグ
	public bool DeathFlag;							//死亡判定
	public string AnimeNameNow;						//現在のモーション名
	public float AnimationTimeNow;					//現在のモーション時間
	public float CroosFadeTime;						//他のモーションに移る時に時間短縮に使う

	public float SpeedY;							//横移動を変更していない時の移動速度

	public float MoveSpeedNow;						//移動速度値が直に入っている変数

	/// <summary>
	/// Seconds of knockback movement left in DeathMove; stars spawn only after it drops to zero or
	/// below.
	/// </summary>
	public float DestroyTime;						//オブジェクトを消す為の時間カウント
	public bool StarSetFlag;						//スターの設置判定


	
	/// <summary>
	/// Awake runs before any Start, so every value set here is a default that subclasses can
	/// replace later. It requires an object tagged MainCamera that holds a GameMasterScript, and it
	/// requires Master.UnityChan to carry a UnityChanMoveScipt.
	/// </summary>
	void Awake () {
		//モンスターのアニメーション情報を取得
		Anime = animation;
		//初期化
		SpeedY = 0.0f;
		MoveSpeedNow = 0.0f;
		DeathStartTime = DeathEndTime = 0.0f;
		DestroyTime = 0.8f;
		//モーション名の再初期化
		IdleName = "idle";
		RunName = "run";
		DeathName = "death";
		AttackName = "attack";
		// CroosFadeIdleAnime fades to DefaultAnimeName, so it has to name a clip that exists on
		// Anime.
		DefaultAnimeName = IdleName;
		AnimeNameNow = DefaultAnimeName;
		AnimationTimeNow = 0.0f;
		//モーションを切り替える時間の初期化
		CroosFadeTime = 0.2f;
		//アクションを起こす距離を設定
		ActionRage = 2.0f;
		//モンスター死亡時のスター生成数を設定
		StartNum = 5;
		//メインのカメラに付いているスクリプト情報を取得
		Master = GameObject.FindGameObjectWithTag ("MainCamera").GetComponent<GameMasterScript>();
		//ユニティちゃんのUnityChanMoveScriptに付いているスクリプト情報を取得
		MoveScipt = Master.UnityChan.GetComponent<UnityChanMoveScipt>();
		//モンスター各ステータス初期化
		StopFlag = false;
		// Starting true lets the first in-range frame trigger an action.
		ActionFlag = true;
		DeathFlag = false;
		StarSetFlag = false;
	}
	
	//共通のステータス初期化(継承元で活かす)
	public virtual void StatusSet(){
		//SkeletonScript以下でモンスターの種類ごとに各ステータスを設定する

	}
	
	//初期設定
	public virtual void Start () {
		//各ステータスを設定
		StatusSet ();
	}
	
	//Masterの停止情報と一致しているかどうかを判定
	public void StopJudge () {
		// The check acts only when Master's flag differs from the local copy, so stop and resume
		// each run once per transition rather than every frame. Copying the flag afterwards is
		// what makes Update skip movement while paused.
		if(Master.StopFlag != StopFlag){
			//停止判定がtrueだったらアニメーションを停止
			if(Master.StopFlag){
				AnimationStop();
			}
			//停止判定がfalseだったらアニメーションを再開
			else{
				AnimationResume();
			}
			StopFlag = Master.StopFlag;
		}
	}
	
	//攻撃を開始する条件を判定
	public virtual bool ActionJudge () {
		// The action fires when the object is more than 2 units but less than ActionRage ahead of
		// Master.UnityChan in x. For example, with ActionRage 6 and the player at x 0, a monster
		// at x 4 qualifies, while one at x 1.5 or x 7 does not. With Awake's value of 2, no
		// position satisfies both tests.
		if(transform.position.x - Master.UnityChan.transform.position.x < ActionRage &&
		   transform.position.x > Master.UnityChan.transform.position.x+2.0f){
			// ActionFlag is cleared in Update after a successful MonsterAction and set again by
			// CroosFadeIdleAnime or by a contact in OnTriggerEnter.
			if(ActionFlag){
				return true;
			}
		}
		return false;
	}
	
	//モンスターの死亡モーション時の移動
	public virtual void DeathMove () {
		if(DestroyTime > 0){
			
			//モンスターのコントローラ情報
			CharacterController MonsterCharacterController = GetComponent<CharacterController>();
				
			//横移動を変更していない時の移動速度
			SpeedY -= MoveScipt.Gravity * Time.deltaTime;
			// SpeedY starts at the upward knockback set in Damage and loses Gravity every frame,
			// so the object rises and then falls. The x speed stays at Damage's value throughout.
			Vector3 SCDef = new Vector3 (MoveSpeedNow,SpeedY, 0f);

			//移動開始
			MonsterCharacterController.Move(SCDef * Time.deltaTime);

			// The countdown uses frame time, so the arc lasts about 0.8 s from Awake's value at
			// any frame rate.
			DestroyTime -= Time.deltaTime;

		}
		//スター生成
		else if (!StarSetFlag){
			// The flag is set before the call, so a later frame cannot spawn a second batch.
			StarSetFlag = true;
			//スター出したよ
			StarSet ();
		}
	}

	//スプライトの判定
	public virtual  void Update () {
		//停止判定
		StopJudge ();
		//停止していなかったら動く
		if (!StopFlag) {
			//死亡
			if (DeathFlag) {
				//死亡モーションの開始
				DeathMove();
			} else if (ActionJudge ()) {
				//攻撃開始
				if (MonsterAction ()) {
					// If MonsterAction returns false, the flag stays set and the action is retried
					// on the next in-range frame.
					ActionFlag = false;
				}
			}
		}
	}
	
	//モンスター死亡時のスター生成
	public virtual void StarSet () {
		
		//スターを出現させる座標
		Vector3 ItemPos = transform.position;
		// The spawn point is pushed ahead by six frames' worth of the player's current speed; for
		// example, speed 8 at a deltaTime of 0.02 adds 0.96 in x.
		ItemPos.x += MoveScipt.MoveSpeedNow * Time.deltaTime*6;
		
		//スター出現時のエフェクト
		GameObject DeathEffect = Instantiate (Resources.Load ("Effect/MonsterDeath"), ItemPos, Quaternion.identity) as GameObject;
		// The effect lives for its duration plus its particle lifetime, so the last emitted
		// particles can finish before it is destroyed.
		Destroy(DeathEffect, DeathEffect.particleSystem.duration+ DeathEffect.particleSystem.startLifetime);
		Master.SEPlay("SE/MonsterDeath");
		
		// One star is spawned per StartNum, each launched by FlySet; a StartNum of 0 spawns none,
		// but the effect, the sound and the destroy still happen.
		for(int i=0;i<StartNum;i++){
			//モンスターが死んだ時のホロー演出用のスター召喚
			GameObject Star = Instantiate (Resources.Load ("Prefab/Item/Star/MonsterStar") , ItemPos , Quaternion.identity ) as GameObject;
			Star.GetComponent<MonsterStarScript>().FlySet();
		}
		
		//スターを出したモンスターを消す
		Destroy(gameObject);
	}
	
	//モンスターが剣攻撃を受けた時の判定
	public virtual void Damage (){
		//継承元でHPが0の時に消すように要設定
		DeathFlag = true;
		//ダメージを受けた時のモーションに移行
		AnimeNameNow = DeathName;
		//このモンスターでのInvokeを全てキャンセル
		CancelInvoke ();
		//攻撃を受けた時のSE演出とエフェクト
		Master.SEPlay ("SE/DAMAGED01");
		Vector3 pos = transform.position;
		GameObject hitEffect = Instantiate(Resources.Load("Effect/DAMAGED01"), pos, Quaternion.identity) as GameObject;
		// The hit effect is parented to the monster so it follows the knockback arc.
		hitEffect.transform.parent = transform;
		Destroy (hitEffect, hitEffect.particleSystem.duration+ hitEffect.particleSystem.startLifetime);
		
		//ユニティのSpeedYを少し上げて吹き飛ばす
		SpeedY = MoveScipt.JumpSpeed * DamageAnimeRate;
		// Next, the death clip starts at DeathStartTime, and AnimeStop is scheduled after the clip
		// length over its speed, minus DeathStartTime and DeathEndTime. For example, length 2,
		// speed 1, start 0 and end 0.3 give 1.7 s. Any later CancelInvoke, such as the one in
		// AnimationStop, drops that call.
		MoveSpeedNow = MoveScipt.MoveSpeedNow * DamageAnimeRate;
		//吹き飛んだ時のモーションの始まる時間を設定
		Anime[DeathName].time = DeathStartTime;
		//吹き飛んだ時のモーションを再生
		Anime.Play (DeathName);
		//吹き飛んだモンスターを死亡扱いにしてスターアイテムを出すまでの時間を計算する
		// animation.length / animation.speed (そのまま) = フレーム
		//A:スターを出す前に上昇して落下モーションが終わるまでの時間A A = (F(モーションspeed) - 終了するまでの時間)
        float endtime = (Anime[DeathName].length / Anime[DeathName].speed) - DeathStartTime - DeathEndTime;
		//A秒後にアニメーション停止
		Invoke("AnimeStop", endtime); 
	}
	
	//アニメーション停止
	public void AnimeStop () {
		// Stopping every clip here freezes the death pose while DeathMove keeps moving the object.
		Anime.Stop ();
	}
	
	/// <summary>
	/// This handles contact with a Player-tagged object while this monster is alive. Nothing
	/// happens while MoveScipt's current animation is its damage animation. If the current name is
	/// in the list below, this monster takes Damage. Otherwise, only when Master.UnityChan is
	/// playing its run clip, Damage is sent to the other object and ActionFlag is re-armed.
	/// </summary>
	public virtual void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "Player" && !DeathFlag){	//ユニティちゃんと接触して死んでいない場合				
			if(MoveScipt.AnimeNameNow != MoveScipt.DamageName){			//ユニティちゃんがダメージを受けたモーションじゃなかったら
				
				// The list combines MoveScipt's attack, jump and get-off names with three fixed
				// pose names; IndexOf returns -1 for any name not in the list.
				string[] DemeAnimeName = {MoveScipt.AttackName,MoveScipt.JumpName,MoveScipt.GetOffName,"POSE28","POSE29","POSE30",};
				
				if(System.Array.IndexOf(DemeAnimeName,MoveScipt.AnimeNameNow)>=0 ){	//ユニティちゃんが攻撃モーション中なら
					//相手にDamage関数を送る(継承元で消すようにしといて)
					Damage();
				}
				else if(Master.UnityChan.animation.IsPlaying (MoveScipt.RunName)){
					//ダメージを食らって倒れたモーションになる時にアクションフラグをtrueにする
					ActionFlag = true;
					//相手にDamage関数を送る
					other.gameObject.SendMessage("Damage");
				}
			}
		}
	}
	
	//クロスフェードのアニメーションが終わったらIdleモーションを再生
	public virtual void CroosFadeIdleAnime () {
		// This is the target of the Invoke timers. AnimeNameNow takes IdleName while the fade goes
		// to DefaultAnimeName.
		ActionFlag = true;
		AnimeNameNow = IdleName;
		Anime.CrossFade(DefaultAnimeName,CroosFadeTime);
	}

	//アニメーション再生停止
	public  void AnimationStop () {
		//アニメーションの停止前にアニメーション時刻保存
		AnimationTimeNow = Anime[AnimeNameNow].time;
		//停止
		Anime.Stop();
		// Pending idle or stop timers are dropped here; AnimationResume reschedules only the idle
		// fade, and only for a living monster.
		CancelInvoke();
	}

	//アニメーション再生再開
	public  void AnimationResume () {
		//アニメーション時刻を戻してから再生
		Anime[AnimeNameNow].time = AnimationTimeNow;
		Anime.Play(AnimeNameNow);
		
		//死亡アニメーション化していなかったら立ち止まる処理を
		//ポーズ再開したアニメーションが終了すると発動するように予約
		if (!DeathFlag) {
			// The remaining time is the clip length over its speed, minus the fade time, minus the
			// time saved at the pause. For example, length 1.5, speed 1, fade 0.2 and a pause at
			// 0.4 give 0.9 s.
			float Rest = (Anime [AnimeNameNow].length / Anime [AnimeNameNow].speed) - CroosFadeTime - AnimationTimeNow ;
			Invoke ("CroosFadeIdleAnime",Rest);
		}
		
	}

	//モンスターにかかわる動作
	public virtual bool MonsterAction () {
		//継承元でモンスターがユニティちゃんに対して、
		//かかる”時間”、”力”などを起こすように設定また、アニメーションだけでも可
		//予備で攻撃モーションになるという判定を作っておく
		return true;

	}





	
}
