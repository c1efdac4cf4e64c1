/*
 * Boss skeleton whose Update replaces the base loop. While Master.UnityChan is within ActionRage,
 * it counts AttackWaitTimeNow down during MonsterMove, then Attack picks a random attack that
 * AttackMove drives each frame until AttackEnd returns Sta to State.Move. The attacks are a stab
 * dash, an aura with flying fireballs, a laugh that casts a random spell every MagicInterval, and
 * slice or cleave, which after a short wait fire three light balls or one dark ball. Damage takes
 * one HP, plays the damage clip and warps ahead of the player. MonsterMove also warps the boss
 * whenever the player's x passes it, and it handles the death arc and the star spawn.
 */
using UnityEngine;

public class Skeleton_kingScript : BossMonsterScipt {

	//継承元より
	//各ステータスを設定
	public override void StatusSet () {
		base.StatusSet ();
		//ステータスの初期化
		HP = 10;
		ActionRage = 8.5f;
		AttackName = "attack_stab";
		IdleName = "idle";
		RunName = "idle";
		DefaultAnimeName = RunName;
		
		// Starting in State.Move with a full wait means the first attack comes after about 3 s of
		// in-range movement.
		AttackWaitTimeNow = AttackWaitTime;
		Sta = State.Move;
		
	}
	
	//継承元より
	//スプライトの判定
	public override  void Update () {
		//停止判定
		StopJudge ();
		//停止していなかったら動く
		if (!StopFlag) {
			//攻撃エフェクトの消去
			if (Sta != State.Attack && AttackEffect) {
				// AttackEffect is destroyed on the first unpaused frame in which the state is not
				// Attack.
				Destroy (AttackEffect);
			}

			//範囲
			if (transform.position.x - Master.UnityChan.transform.position.x < ActionRage) {
				//攻撃モーション中だったら
				if (Sta == State.Attack && !DeathFlag) {
					// Inside the range, the branches run in this order: the running attack, then
					// movement while waiting or dead, then starting a new attack. Outside the
					// range, only a remaining AttackTime keeps counting, and when it runs out the
					// attack ends without a warp.
					AttackMove ();
				} 
				//攻撃に入るまでの時間と判定しているWaitTimeNowが０以上だったら	
				else if ((AttackWaitTimeNow > 0) || DeathFlag) {
					MonsterMove ();
					//攻撃が終わってなかったら
					if (!Master.DeathFlag) {
						AttackWaitTimeNow -= Time.deltaTime;
					}
				}
				//まだ攻撃開始のさせ方を指定していなかったら
				else if (Sta != State.Attack) {
					// CancelInvoke drops any pending idle fade so that it cannot replace the
					// attack clip just started by Attack.
					Sta = State.Attack;
					CancelInvoke ();
					Attack ();
					//ここで攻撃モーションが始まる
				}
				
			} 
			//外に出たら
			else if (AttackTime > 0) {
				//中途半端な状態で外に出たら
				//攻撃モーションの時間が途中で切れてしまうので
				//モーションの消去 !状態の解除!
				AttackTime -= Time.deltaTime;
				//もし、modeが攻撃モーションの時に外に出たら
				if (AttackTime <= 0) {
					//攻撃継続判定、スピード、エフェクトを消去し
					AttackEnd (false);
				}
			}
		}
	}
	
	
	//攻撃状態
	public AttackState AtkSta;
	
	//攻撃の判定
	GameObject AttackEffect ;
	
	//エフェクトの移動に使う
	float AttackTime;
	
	//ボスの攻撃開始までの時間
	float AttackWaitTimeNow;
	/// <summary>
	/// Seconds of in-range movement between attacks; StatusSet and AttackEnd both reset the
	/// countdown to this value.
	/// </summary>
	readonly float AttackWaitTime = 3.0f;
	
	
	//突き攻撃移動判定
	Vector3 StabMoveSpeed ;
	float StabWaitTimeNow ;
	/// <summary>
	/// The dash moves toward lower x at 20 units/s, with a vertical speed of 3.5 times the height
	/// gap to the player at launch. It starts after 0.4 s and ends with a warp once the player is
	/// more than 20 units ahead in x. For example, a player 1 unit below gives -3.5 units/s in y.
	/// </summary>
	readonly float StabSpeedX = 20.0f;
	readonly float StabSpeedYRate = 3.5f;
	readonly float StabWaitTime = 0.4f;
	readonly float StabMoveDis = 20.0f;
	/// <summary>
	/// Attack sets this flag again, so the stab sound plays once per stab.
	/// </summary>
	bool StabSEFlag = true;
	
	
	//詠唱攻撃の判定
	float MagicTime;
	/// <summary>
	/// For example, a laugh whose AttackTime is 2 s casts about three spells, at 0.6, 1.2 and 1.8
	/// s.
	/// </summary>
	readonly float MagicInterval = 0.6f;
	
	
	//レーザー攻撃の判定
	float LightBallWaitTimeNow;
	readonly float LightBallWaitTime = 0.5f;
	/// <summary>
	/// Attack clears the flag's counter and sets the flag, so each slice or cleave fires a single
	/// volley 0.5 s in.
	/// </summary>
	bool LightBallFlag = true;
	
	
	//攻撃中の移動
	public void AttackMove () {
		//もし直進攻撃だったら
		if (AtkSta == AttackState.attack_stab && StabWaitTimeNow <= 0) {
			// The dash runs only after the stab wait has reached zero; before that, the else
			// branch below still moves the boss at the player's pace.
			StabMove ();
			//他の攻撃だったら
		} 
		//AttackTime以外の追加動作
		else {
			//詠唱攻撃を選んだ時に持続Intervalを設定
			if (AtkSta == AttackState.laugh) {
				// MagicTime is reset to zero rather than reduced, so any leftover fraction of a
				// frame is dropped.
				MagicTime += Time.deltaTime;
				//もしIntervalを超えたら
				if (MagicTime >= MagicInterval) {
					//カウントをリセット
					MagicTime = 0;
					//魔法をランダムに決めて撃つ
					MagicAttack ();
				}
			} 
			//レーザー攻撃を選んでレーザーを発射する前だったら
			else if ((AtkSta == AttackState.attack_slice || AtkSta == AttackState.attack_cleave) && LightBallFlag) {
				
				//レーザーを出す為の待ち時間を計算し、タイミングが来たら
				LightBallWaitTimeNow += Time.deltaTime;
				if (LightBallWaitTimeNow >= LightBallWaitTime) {
					//発射判定を外して
					LightBallFlag = false;
					//slice攻撃の場合は
					if(AtkSta == AttackState.attack_slice){
						//左から3連発を出す
						for(int i=0; i< 3; i++){
							// Fires one ball for each of the enum values 0, 1 and 2.
							LightBallAttack((LightBallScript.MoveTypeEnum)i);
						}
					}
					//cleave攻撃の場合は
					else if(AtkSta == AttackState.attack_cleave){
						//まっ黒い玉を発射
						DarkBallAttack( );
					}
				}
			}

			//Stabを選んでいたらStabAttackまでの時間を数え
			if (AtkSta == AttackState.attack_stab) {
				// The stab uses no AttackTime; it ends only through StabMove.
				StabWaitTimeNow -= Time.deltaTime;
			} 
			//その他の攻撃なら
			else {
				//攻撃時間をカウントダウンして０以下になったら
				AttackTime -= Time.deltaTime;
				// Non-stab attacks end without a warp when their clip-based time runs out.
				if (AttackTime <= 0) {
					//継続終了
					AttackEnd (false);
				}
			}
			//ワープ移動をしない上攻撃中のみの移動速さ
			CharacterController MonsterCharacterController = GetComponent<CharacterController> ();
			// Following the larger of the player's current and ordered speeds keeps the boss at
			// the player's pace; for example, current 4 and ordered 6 move it at 6 units/s.
			Vector3 Speed = new Vector3 (Mathf.Max (MoveScipt.MoveSpeedNow, MoveScipt.MoveSpeedOrder), 0, 0);
			MonsterCharacterController.Move (Speed * Time.deltaTime);
		}
	}
	
	
	/// <summary>
	/// Called every frame of the dash once the wait has passed. The sound, whose path is built from
	/// the object's name and the attack name, plays on the first frame only. When the player gets
	/// more than StabMoveDis ahead in x, the attack ends with a warp.
	/// </summary>
	public void StabMove () {
		//stab攻撃選択時に一回だけSE再生
		if (StabSEFlag) {
			StabSEFlag = false;
			Master.SEPlay ("SE/" + name + "_" + AtkSta.ToString ());
		}
		
		//CharacterController情報を取得
		CharacterController MonsterCharacterController = GetComponent<CharacterController> ();
		//Stabの時は攻撃中でも走りながら終了するように
		MonsterCharacterController.Move (StabMoveSpeed * Time.deltaTime);
		
		//突進攻撃のフラグ判定(位置が遠くに離れたら攻撃終了)
		if (Master.UnityChan.transform.position.x - transform.position.x > StabMoveDis) {
			//継続判定トゥルー、終了
			AttackEnd (true);
		}
	}
	
	//攻撃終了モーション!このスプライトでのシンレジ
	public void AttackEnd (bool WarpFlag) {
		//攻撃後エフェクトが出ている時は消去
		if (AttackEffect) {
			// Returns the boss to State.Move with the run clip and a full wait. Only StabMove
			// passes true, so only the stab dash ends in a warp.
			Destroy (AttackEffect);
		}
		//攻撃中では無くなるから
		Sta = State.Move;
		//ランモーションの移動へ戻り
		AnimeNameNow = RunName;
		// With no fade time given, CrossFade uses its default fade length.
		Anime.CrossFade (AnimeNameNow);
		//攻撃移行までの待ち時間をリセット
		AttackWaitTimeNow = AttackWaitTime;
		
		//離れる距離を指定してくれたらワープさせる
		if (WarpFlag) {
			Warp ();
		}
	}
	
	
	//暗い玉撃つよー(モーション込み)
	public void DarkBallAttack () {
		//発射角度
		Quaternion qua = Quaternion.Euler (-90, 0, 0);
		//発射座標
		Vector3 pos = transform.position;
		// The dark ball spawns 5 units toward lower x from the boss, rotated -90 degrees about x.
		pos.x -= 5;
		//玉発射
		Instantiate (Resources.Load ("Effect/FireBallBlack"), pos, qua);
		//発射SE
		Master.SEPlay ("SE/FireBallBlack");
	}
	
	//光の玉撃つよー(モーション込み)
	//Ｌ字ので言う左から、左から２個目、右の３つを１層に飛ばす
	public void LightBallAttack (LightBallScript.MoveTypeEnum SetMoveType) {
		//光線を出す座標を設定
		Vector3 pos = transform.position;
		// Each ball starts 0.5 above the boss and takes its path from the MoveType set right after
		// it spawns.
		pos.y += 0.5f;
		
		//光線を喚起、魔法の発射方向を光線に送り
		GameObject LightBall = Instantiate (Resources.Load ("Effect/LightBall"), pos, Quaternion.identity) as GameObject;
		//opにMovetype(上下左右に対してのランダム構成した線の移動情報)
		LightBall.GetComponent<LightBallScript> ().MoveType = SetMoveType;
		
	}
	
	//攻撃の種類
	public enum AttackState {
		/// <summary>
		/// Attack relies on this order: Random.Range(0,4) yields attack_stab through attack_slice,
		/// and Range(0,5) adds attack_cleave. The names also serve as clip names and as parts of
		/// resource paths.
		/// </summary>
		attack_stab = 0,
		enrage,
		laugh,
		attack_slice,
		attack_cleave,
	}
	
	//魔法の種類
	public enum MagicState {
		/// <summary>
		/// MagicAttack picks one of these four values with Random.Range(0,4); each name also forms
		/// an effect path under Effect/ and a sound path under SE/.
		/// </summary>
		IceBall = 0,
		FireBall,
		GroundWoodHit,
		ShieldLeaves,
	}
	
	//詠唱で魔法を撃つよー(モーション込み)
	public void MagicAttack () {
		//ランダムで４パターン有る魔法の設定
		MagicState MaS = (MagicState)Random.Range (0, 4);
		
		//出す場所を初期設定
		Vector3 pos = transform.position;
		pos.y += 0.55f;
		// The default cast point sits 0.55 above the boss and a tenth of the player's speed ahead;
		// for example, speed 8 adds 0.8 in x.
		pos.x += MoveScipt.MoveSpeedNow * 0.1f;
		
		//ユニちゃんに当たる魔法陣を選んだら
		if(MaS == MagicState.GroundWoodHit){
			//ユニちゃんを追わせる
			pos = Master.UnityChan.transform.position;
			// GroundWoodHit lands 0.7 times the player's speed ahead of the player, at z 4.8; for
			// example, speed 10 puts it 7 units ahead.
			pos.x += MoveScipt.MoveSpeedNow * 0.7f;
			pos.z = 4.8f;
		}
		//葉っぱ選んだら
		else if(MaS == MagicState.ShieldLeaves){
			pos = Master.UnityChan.transform.position;
			//ユニちゃんを追わせる上に間隔をランダムに設定して
			pos.x += MoveScipt.MoveSpeedNow * 1.0f + Random.Range(0,600)*0.01f;
			pos.y = Random.Range(0,3)*2.1f;
		}
		//ちゃんと撃つよ
		//指定された場所にエフェクトを発生
		Instantiate(Resources.Load("Effect/" + MaS.ToString()),pos,Quaternion.identity);
		//指定され魔法と同じSEを再生
		Master.SEPlay("SE/" + MaS.ToString());
		
	}
	
	//継承元より
	//攻撃モーションの設定
	void Attack () {
		//もし残り体力が半分を切ったら、
		//laghを含める
		if ( HP <= 5 ) {
			// At HP 5 or less, any of the five attacks can come up; above that, attack_cleave is
			// excluded. The clip named after the attack is then faded in. For every attack except
			// the stab, AttackTime becomes the clip length over its speed minus 0.5; for example,
			// a 2 s clip at speed 1 gives 1.5 s.
			AtkSta = (AttackState)Random.Range (0, 5);
		} 
		//通常攻撃であれば、
		//4種類をランダムで指定する
		else {
			AtkSta = (AttackState)Random.Range (0, 4);
		}
		
		//アニメーション秒数や各判定情報に使用する状態名を指定
		AnimeNameNow = AtkSta.ToString ();
		//攻撃Stateのアニメーションを開始
		Anime.CrossFade (AnimeNameNow);
		
		//もし、攻撃が突き攻撃だったら
		//突き以外は攻撃継続時間を取る
		if (AtkSta != AttackState.attack_stab) {
			//再生アニメーション時間を取る
			AttackTime = (Anime [AnimeNameNow].length / Anime [AnimeNameNow].speed) - 0.5F;
		}
		
		
		//攻撃モーションが突き攻撃だったら
		if (AtkSta == AttackState.attack_stab) {
			//SE一つ分
			StabSEFlag = true;
			//攻撃座標はモンスターの座標
			Vector3 pos = transform.position;
			//浮いている設定にしているm所外はなんて書かれていた
			pos.y ++;
			//計ったようにエフェクトを発生
			AttackEffect = Instantiate (Resources.Load ("Effect/" + name + "_" + AtkSta.ToString ()), pos, Quaternion.identity) as GameObject;
			//エフェクトの位置を保ったままモンスターにくっつける
			AttackEffect.transform.parent = transform;
			
			//突き攻撃モーション中はマイユニちゃんに向かって突き攻撃へ移行
			float StabSpeedY = (Master.UnityChan.transform.position.y - transform.position.y) * StabSpeedYRate;
			// The vertical component is fixed at launch from the height gap and does not track the
			// player afterwards.
			StabMoveSpeed = new Vector3 ( - StabSpeedX,StabSpeedY,0);	
			//突き攻撃開始までの時間を設定する
			StabWaitTimeNow = StabWaitTime;
		} 
		//他の単一攻撃だったら
		else {
			//怒り攻撃
			if (AtkSta == AttackState.enrage) {
				//怒り攻撃用のSEを各地
				Master.SEPlay ("SE/Enraged");
				Vector3 pos = transform.position;
				// The aura sits 0.5 ahead in x and is parented so it moves with the boss.
				pos.x += 0.5f;
				AttackEffect = Instantiate (Resources.Load ("Effect/Aura"), pos, Quaternion.identity) as GameObject;
				AttackEffect.transform.parent = transform;
				
				//各色魔法呼ぶー
				Master.SEPlay ("SE/FireBall");
				// Each of the three fireballs spawns 2 to just under 12 units ahead in x and 4 to
				// just under 14 units up.
				for (int i = 0; i < 3; i++) {
					Vector3 pos2 = transform.position;				
					pos2.x += 2+Random.Range(0,10000)*0.001f;
					pos2.y += 4+Random.Range(0,10000)*0.001f;
					Instantiate (Resources.Load ("Effect/FlyFireBall"),pos2, Quaternion.identity);
				}
			} else if (AtkSta == AttackState.laugh) {
				//笑いSEを再生
				Master.SEPlay ("SE/Laugh");
				Vector3 pos = transform.position;
				pos.y += 0.7f;
				AttackEffect = Instantiate (Resources.Load ("Effect/EndlessWarpElect"), pos, Quaternion.identity) as GameObject;
				AttackEffect.transform.parent = transform;
				Master.SEPlay ("SE/WarpElect");
				// Resetting here makes the first spell come one full interval (0.6 s) after the
				// laugh starts.
				MagicTime = 0;
			} else if (AtkSta == AttackState.attack_slice || AtkSta == AttackState.attack_cleave) {
				// Arms a single volley and restarts its 0.5 s wait.
				LightBallFlag = true;
				LightBallWaitTimeNow = 0;
				Master.SEPlay ("SE/LightBall");
			}				
		}
	}
	
	//浮き上がりに使う
	float SpeedYNow;
	/// <summary>
	/// The bob reverses past ±0.9 at 0.025 per frame, so a full swing takes about 72 frames
	/// regardless of frame rate.
	/// </summary>
	readonly float SpeedBorder = 0.9f;
	readonly float MoveSpeedYRate = 0.025f;
	bool UpMoveFlag = true;
	
	//ボスモンスターの状態ごとの移動
	public override void MonsterMove () {
		
		//横移動してしない時の移動速度
		CharacterController MonsterCharacterController = GetComponent<CharacterController>();
		float SpeedXWrite = 0;
		
		//死亡したらスター生成
		if (DeathFlag && !StarSetFlag && DestroyTime <= 0 ) {
			//スター出したよ
			StarSetFlag = true;
			// Stars are spawned once, only after the death arc's DestroyTime has run out.
			StarSet ();
			//まだ死んでなかったら
		} else if (Sta == State.Move || (DeathFlag && DestroyTime > 0 )) {
			//通常モーションが走りだったら
			//ユニちゃんのスピード / 2 - 現在のスピード
			//つまり画面例に出るとユニちゃんと差ができ過ぎちゃうから、その修正というわけ
			SpeedXWrite = MoveScipt.MoveSpeedOrder * 2 - MoveScipt.MoveSpeedNow;
			// The base x speed is twice the ordered speed minus the current speed. For example,
			// ordered 6 gives 4 at a current speed of 8, or 8 at a current speed of 4. While the
			// damage clip plays, the boss matches the current speed instead.
			if (Anime.IsPlaying (DamageName)) {
				SpeedXWrite = MoveScipt.MoveSpeedNow;
			}
			
			//もし死亡フラグが建っていたり、状態がダメージを受けてたら		
			if (DeathFlag || Sta == State.Damage) {
				//縦移動継続の判定も変わるので
				SpeedY -= MoveScipt.Gravity * Time.deltaTime;
				// When dead or in State.Damage, SpeedY falls by Gravity each frame, and SpeedYNow
				// follows it instead of bobbing. The x speed becomes 1.5 times the player's
				// current speed.
				SpeedYNow = SpeedY;
				//で、ユニちゃんの移動速度より速くするようにして
				//横移動を変更していない時の移動速度 = 	ユニちゃんの移動速度 * 1.5の速さにもする
				SpeedXWrite = MoveScipt.MoveSpeedNow * 1.5f;
				//DestroyTimeをカウントさせる(0秒以下になったらDestroy) 
				if (DeathFlag) {
					DestroyTime -= Time.deltaTime;
				}
			} 
		}
		
		//死んでなくて
		if (!StopFlag && !DeathFlag) {
			//見た目的にフワフワしているように見せるためにそう移動してね
			if (UpMoveFlag && SpeedYNow > SpeedBorder) {
				// The bob runs only while the boss is alive and unpaused.
				UpMoveFlag = false;
			} else if (!UpMoveFlag && SpeedYNow < -SpeedBorder) {
				UpMoveFlag = true;
			}
			//              上は true   下は   false
			if (UpMoveFlag) {
				SpeedYNow += MoveSpeedYRate;
			} else {
				SpeedYNow -= MoveSpeedYRate;
			}
		}
		
		//ちゃんと移動してね					上で計算したY		
		//と上どちらかの中の情報を送っとく
		Vector3 SCDef = new Vector3 (SpeedXWrite, SpeedYNow, 0);
		MonsterCharacterController.Move (SCDef * Time.deltaTime);
		
		//ユニちゃんが近づいたらワープしろ
		if (Master.UnityChan.transform.position.x > transform.position.x) {
			// The boss warps as soon as the player's x passes its own, including during the death
			// arc.
			Warp ();
		}
	}
	
	//継承元より
	//ユニちゃんが近づいたらワープしするアニメーション付きのワープする(付け足し)
	public override void Warp () {
		// Puts the boss ActionRage ahead of the player at height 2.2 and restarts the bob from
		// zero, moving up. For example, a player at x 30 with ActionRage 8.5 gives x 38.5. The
		// effect is parented before the move, so it travels with the boss.
		Vector3 pos = transform.position;
		pos.y += 0.5f;
		GameObject WarpEffect = Instantiate (Resources.Load ("Effect/WarpElect"), pos, Quaternion.identity) as GameObject;
		WarpEffect.transform.parent = transform;
		Destroy(WarpEffect,WarpEffect.particleSystem.duration + WarpEffect.particleSystem.startLifetime);
		Master.SEPlay ("SE/WarpElect");
		Vector3 WarpPos = transform.position;
		WarpPos.y = 2.2f;
		WarpPos.x = Master.UnityChan.transform.position.x + ActionRage;
		UpMoveFlag = true;
		SpeedYNow = 0;
		transform.position = WarpPos;
	}
	
	//継承元より
	//ダメージを受けた時の関数
	public override void Damage () {
		//攻撃SE再生
		Master.SEPlay ("SE/DAMAGED01");
		Vector3 pos = transform.position;
		//アクションモーション後攻撃モーションにまで開いてしまう為
		GameObject hitEffect = Instantiate (Resources.Load ("Effect/DAMAGED01"), pos, Quaternion.identity) as GameObject;
		hitEffect.transform.parent = transform;
		Destroy(hitEffect,hitEffect.particleSystem.duration + hitEffect.particleSystem.startLifetime);

		//体力判定
		HP--;
		// Every accepted hit costs one HP. At zero or below, only Death runs, with none of the
		// stagger below.
		if (HP <= 0) {
			//0以下になったら死亡モーション
			Death();
		} else {
			// On a survived hit, the attack effect is cleared, the damage clip plays, the idle
			// fade is scheduled and the boss warps. Sta itself is not changed here.
			if (AttackEffect) {
				//ダメージ時のエフェクトを消して
				Destroy (AttackEffect);
			}
			//モーションをダメージを受けたモーションへ変換
			AnimeNameNow = DamageName;
			Anime.Play (AnimeNameNow);
			//終わった後モンスターのデフォルトモーションが始まる時間を決める
			float Rest = (Anime [AnimeNameNow].length / Anime [AnimeNameNow].speed) - CroosFadeTime - AnimationTimeNow ;
			// The wait is the damage clip's length over its speed, minus the fade time, minus the
			// time saved at the last pause; for example, 1.0 / 1 - 0.2 - 0 gives 0.8 s.
			Invoke ("CroosFadeIdleAnime", Rest);
			//ワープ
			Warp ();
			
		}
	}
	
	//与ダメージ判定
	public override void OnTriggerEnter (Collider other) {
		//ユニちゃんと接触して死んでいない場合				
		if (other.gameObject.tag == "Player" && !DeathFlag) {
			//ユニちゃんがダメージを受けたモーションじゃなかったら
			if (MoveScipt.AnimeNameNow != MoveScipt.DamageName) {
				
				//ユニちゃんが攻撃モーション中で、こちらが攻撃中でなければ
				string[] DemeAnimeName = {MoveScipt.AttackName, MoveScipt.JumpName, MoveScipt.GetOffName, "POSE28", "POSE29", "POSE30",}; 
				// Unlike the base version, contact while Sta is State.Attack, or while the player
				// is in any animation not in the list, sends Damage to the other object whether or
				// not its run clip is playing.
				if ((System.Array.IndexOf (DemeAnimeName, MoveScipt.AnimeNameNow) >= 0) && Sta != State.Attack) {
					//ダメージを与える
					Damage ();
					//攻撃モーション中でユニちゃん動くモーションの状態ならユニちゃんにputt
				} else {
					//ダメージを食らって倒れたモーションになる時にアクションフラグをtrueにする
					ActionFlag = true;
					//相手にDamage関数を送る
					other.gameObject.SendMessage ("Damage");
				}
			}
		}
	}
	
}
