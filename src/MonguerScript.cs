/*
 * Monster with a 5.8 action range and a slowed death clip, which starts an attack only when one is
 * not already playing.
 */
using UnityEngine;

public class MonguerScript : MonsterScript {
	
	
	//初期ステータス設定
	public override void Start(){
		ActionRage=5.8f;
		animation["death"].speed=0.8f;
		DeathEndTime=0.3f;
		
		
	}
	//攻撃判定
	public override bool MonsterAction (){
		//攻撃していないなら
		if(AnimeNameNow!=AttackName){
			//攻撃アニメに切り替え
			AnimeNameNow=AttackName;
			animation.CrossFade(AttackName, CroosFadeTime);
			//攻撃アニメ終了後にアイドルに戻す
			float time=animation[AnimeNameNow].length/animation[AnimeNameNow].speed-CroosFadeTime;
			Invoke("CroosFadeIdleAnime",time);
			// True only when a new attack starts here.
			return true;
		}
		//攻撃を行わない
		return false;
	}
}
