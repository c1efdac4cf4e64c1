/*
 * Boss version of the monster that takes five hits, warping ahead of the player after each hit
 * that does not kill it and playing a death sequence on the last one. StatusSet fills in its
 * ranges, animation names and HP, and Update runs the stop, action and move steps each frame.
 * Damage, Warp and the scheduled AnimeStop are linked through Invoke, and the Damage state blocks
 * further hits until Warp resets it.
 */
using UnityEngine;

public class BossMonsterScipt : MonsterScript {
	
	public enum State{Wait,Move,Attack,Damage};
	public State Sta;
	
	//プレイヤーとの移動距離
	public float MoveRange;
	//攻撃の間合い
	public float AttackRange;
	
	//HP
	public int HP;
	
	public string DamageName;
	//starsetの際のBOSS用のもの
	public bool BOSSFlag;
	//初期ステータス設定
	public override void StatusSet() {
		Sta=State.Wait;
		BOSSFlag=true;
		//ボスは星を落とさない
		StartNum=0;
		//プレイヤーとの移動距離
		MoveRange=15;
		//攻撃の間合い
		AttackRange=4;
		HP=5;
		// The action range starts at the move distance, and Warp restores it to that value each
		// time.
		ActionRage=MoveRange;
		DamageName="damage_left";
		IdleName="idle_shakes";
		AttackName="attack_stab";
		DeathEndTime=0.3f;
		DefaultAnimeName=RunName;
		Anime=gameObject.transform.FindChild("Skeleton").gameObject.animation;
	}
	public override void Update(){
		
		StopJudge();
		//停止してないとき
		if(!StopFlag){
			//動作判定からの行動をとる
			if(ActionJudge()){
				// A true result clears ActionFlag, and Warp sets it again.
				if(MonsterAction()){
					ActionFlag=false;
				}
			}
			//移動継続
			MonsterMove();
		}
	}
	//移動処理
	public virtual void MonsterMove(){
	}
	//死亡演出
	public void Death(){
		//死亡フラグをオンに
		DeathFlag=true;
		//アニメ名を死亡時のものに変更
		AnimeNameNow=DeathName;
		//予約した呼び出しをすべて取り消す
		CancelInvoke();
		//Y速度とJump力の更新
		//左右のスピードを変えてやる
		SpeedY=MoveScipt.JumpSpeed*DamageAnimeRate;
		MoveSpeedNow=MoveScipt.MoveSpeedNow*DamageAnimeRate;
		//死亡アニメの開始位置を設定
		Anime[DeathName].time=DeathStartTime;
		//死亡アニメーション再生
		Anime.Play(DeathName);
		//死亡アニメが終わる前にアニメを止める
		float time=Anime[DeathName].length/Anime[DeathName].speed-DeathStartTime-DeathEndTime;
		// The stop time is the clip's playback length minus the start offset and DeathEndTime,
		// e.g. a 2 s clip at speed 1 starting at 0.5 s stops after 1.2 s.
		Invoke("AnimeStop",time);
	}
	//死んだときの処理
	public override void StarSet(){
		//　ボスをころしたら
		if(BOSSFlag){
			//座標ベクトル変数
			Vector3 vec=transform.position;
			//エフェクトの位置
			vec.x+=MoveScipt.MoveSpeedNow*Time.deltaTime*10;
			// The effect sits ahead in X by ten frames of the player's movement and 0.8 above the
			// boss.
			vec.y+=0.8f;
			//演出エフェクト
			GameObject obj=Instantiate(Resources.Load("Effect/BossDeath"),vec,Quaternion.identity) as GameObject;
			Destroy(obj,obj.particleSystem.duration+obj.particleSystem.startLifetime);
			//死んだSE
			Master.SEPlay("SE/BossDeath");
			//スターを個数分生成
			for(int i=0;i<StartNum;i++){
				// StatusSet sets StartNum to 0, so with those settings this loop spawns no stars.
				GameObject Star=Instantiate(Resources.Load("Prefab/Item/Star/MonsterStar"),vec,Quaternion.identity) as GameObject;
				//つくったオブジェクトの中のスクリプトの外部アクセス
				Star.GetComponent<MonsterStarScript>().FlySet();
			}
			//プレイヤーが死んでいなかったら
			if(!Master.DeathFlag){
				//bossのエンドフラグを立てる
				Master.BossEndFlag=true;
				Destroy(gameObject);
			}
		}
		else{
			//ボスじゃない時のモンスターの処理
			base.StarSet();
		}
	}
	//アイドルモーションに戻す
	public override void CroosFadeIdleAnime(){
		//ポーズ状態終了
		base.CroosFadeIdleAnime();
		//動作の変更
		Sta=State.Move;
	}
	//ボスモンスターのワープ処理
	public virtual void Warp(){
		//座標ベクトル変数の初期化
		Vector3 vec=transform.position;
		//プレイヤーのX＋移動距離
		vec.x=Master.UnityChan.transform.position.x+MoveRange;
		//Yはランダムな高さ
		vec.y=2.1f*Random.Range(0,3);
		//実際にワープする処理
		transform.position=vec;
		//行動範囲を設定
		ActionRage=MoveRange;
		// Returning to Wait lets Damage accept hits again; the height chosen above is 0, 2.1 or
		// 4.2, since the integer Random.Range excludes 3.
		Sta=State.Wait;
		//走りアニメに変える
		AnimeNameNow=RunName;
		Anime.CrossFade(AnimeNameNow,CroosFadeTime);
		//アクションを起こす
		ActionFlag=true;
	}
	//ダメージ演出処理
	public override void Damage(){
		//ステータスがダメージ時ではないなら
		if(Sta!=State.Damage){
			//ダメージ時に変更
			Sta=State.Damage;
			Master.SEPlay("SE/DAMAGED01");
			Vector3 vec=transform.position;
			//ダメージの効果を出す
			GameObject obj=Instantiate(Resources.Load("Effect/DAMAGED01"),vec,Quaternion.identity) as GameObject;
			obj.transform.parent=transform;
			Destroy(obj,obj.particleSystem.duration+obj.particleSystem.startLifetime);
			//ダメージ判定
			HP--;
			//死んだら
			if(HP<=0){
				// HP starts at 5, so the fifth accepted hit kills; Sta stays Damage afterward, so
				// any later hits do nothing.
				Death();
			}
			//ちょっとのけぞって
			else{
				Anime.Play(DamageName);
				//ワープさせる
				Invoke("Warp",0.5f);
			}
			
		}
	}
}
