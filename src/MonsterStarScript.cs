/*
 * Star dropped by a monster that bounces along the player's height while drifting forward. FlySet
 * picks its speeds and has to run right after spawning, as the boss's StarSet does; Update then
 * moves it each unpaused frame.
 */
using UnityEngine;

public class MonsterStarScript : StarScirpt {
	
	//星のスピード管理
	private float FlyXSppedRate;
	private float FlyYSppedRate;
	private float FlyYSpped;
	//星のスピードアップレート
	private float SpeedRate=0.9f;
	
	// description 星移動処理
	void Update () {
		if(!GameMaster.StopFlag){
			//回転処理
			transform.Rotate(0,0,5);
			//XYに移動
			float speed=Mathf.Min(GameMaster.UnityChan.GetComponent<UnityChanMoveScipt>().MoveSpeedOrder,GameMaster.UnityChan.GetComponent<UnityChanMoveScipt>().MoveSpeedNow);
			FlyYSpped-=FlyYSppedRate;
			Vector3 vec=transform.position;
			// Clamped so the star never falls behind the player or below the player's height.
			vec.x=Mathf.Max(GameMaster.UnityChan.transform.position.x,vec.x+speed*FlyXSppedRate*Time.deltaTime);
			vec.y=Mathf.Max(GameMaster.UnityChan.transform.position.y,vec.y+FlyYSpped*(Time.deltaTime));
			
			//地面に付くと吹っ飛ぶ
			if(vec.y==GameMaster.UnityChan.transform.position.y){
				FlyYSpped=Random.Range(150,301)*0.1f*SpeedRate;
			}
			transform.position=vec;
		}
	}
	
	//星の飛び方の設定用メソッド
	public void FlySet(){
		
		//生成時に呼ばれる
		GameMaster=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameMasterScript>();
		//上下移動用レートの設定
		FlyYSpped=Random.Range(150,301)*0.1f*SpeedRate;
		// The launch speed is 13.5 to 27, and gravity per frame scales with it, e.g. 27 gives
		// 1.35.
		FlyYSppedRate=1.5f*(FlyYSpped/30);
		//左右移動レートの設定
		FlyXSppedRate=Random.Range(1,10000)/100000f;
	}
}
