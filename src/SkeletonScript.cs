/*
 * Skeleton whose Start replaces Awake's defaults with a 6-unit trigger range, its own clip names
 * and the child named Skeleton as the animated object. Its action plays the attack clip once and
 * schedules the return to idle. This Start does not call base.Start, so StatusSet is not run.
 */
using UnityEngine;

public class SkeletonScript : MonsterScript {
	
	//継承元より
	//初期設定
	public override  void Start () {
		
		//アクションを起こす距離を設定
		//ほぼ画面端からユニティの攻撃エリアがモンスターの目前に被るまで伸ばす
		ActionRage = 6.0f; 
		
		//モーション名等の再初期化
		IdleName = "idle_shakes";
		DefaultAnimeName = IdleName;
		AnimeNameNow = DefaultAnimeName;
		AttackName = "attack_stab";
		//範囲指定は１秒単位で数える
		//40フレームからいきなりユニちゃんに刺されたように見えるので、30フレームからで調整
		DeathEndTime = 0.3f;
		//アニメーションしているオブジェクトを設定
		Anime = gameObject.transform.Find ("Skeleton").gameObject.animation;
	}

	//アクションを起こす動作の継承
	public override bool MonsterAction () {
		//もしモーションが攻撃モーションじゃなかったら(アニメーション折り返しを防止)
		if(AnimeNameNow != AttackName){
			//盛大にやってぇ
			
			//モーションを変更して
			AnimeNameNow = AttackName;
			// The AnimeNameNow check blocks a restart until CroosFadeIdleAnime sets the name back
			// to IdleName. For example, a 1.2 s clip at speed 1 schedules the idle fade after 1.0
			// s.
			Anime.CrossFade(AttackName,CroosFadeTime);
			
			//攻撃モーション後にIdel状態を再開するように予約
			float Rest = (Anime[AnimeNameNow].length / Anime[AnimeNameNow].speed) - CroosFadeTime ;
			Invoke ("CroosFadeIdleAnime",Rest);
			
			//そして、モンスターが盛大にやった時はtrue
			return true;
		}
		//攻撃して無いんだからfalse
		return false;
	}


}
