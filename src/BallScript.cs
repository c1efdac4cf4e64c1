/*
 * Drives a ball that drifts toward the player until touched, then reacts to the player's current
 * animation. A touch during an attack, jump or get-off animation, or poses 28 to 30, launches it
 * in Fly state, and any other touch sends it into Fall. Update moves it through its
 * CharacterController by state, and only a flying ball can hit a monster, which damages the
 * monster and removes the ball.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {
	public GameMasterScript GameMaster;

	public enum BallStatusType{Wait,Fall,Fly};
	public BallStatusType BallSte;
	public float SpeedXNow,SpeedYNow;
	/// <summary>
	/// Subtracted from the Y speed once per frame while flying, so it is not scaled by frame time.
	/// </summary>
	public readonly float SpeedDownRate=1f; 
	

	// description 初期化
	private void Awake() {
		
		SpeedXNow=0;
		SpeedYNow=0;
		BallSte=BallStatusType.Wait;
		
		
		GameMaster=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameMasterScript>();
		
	}
	
	// description 衝突判定とボールの反発力演出処理　SEの処理もここ
	private void OnTriggerEnter(Collider other) {
		//プレイヤーに当たったら
		if(other.gameObject.tag=="Player"&&BallSte==BallStatusType.Wait){
			UnityChanMoveScipt ucm=other.gameObject.GetComponent<UnityChanMoveScipt>();
			string[] animename={ucm.AttackName,ucm.JumpName,ucm.GetOffName,"POSE28","POSE29","POSE30"};

			// description　アニメの名前が攻撃中の名前と一致
			if(System.Array.IndexOf(animename,ucm.AnimeNameNow)>=0){
				GameMaster.SEPlay("SE/DAMAGED01");
				Vector3 vec=transform.position;
				GameObject obj=Instantiate (Resources.Load ("Effect/DAMAGED01"), vec,Quaternion.identity) as GameObject;
				// Parented so the hit effect follows the ball, and destroyed once its particles
				// have finished.
				obj.transform.parent=transform;
				Destroy(obj,obj.particleSystem.duration+obj.particleSystem.startLifetime);
				
				BallSte=BallStatusType.Fly;
				
				
				// Horizontal speed is four times the player's ordered speed, and the jump gives
				// the highest upward launch (18) while get-off gives the lowest (7).
				SpeedXNow=ucm.MoveSpeedOrder*4;
				if(ucm.AnimeNameNow==ucm.JumpName){
					SpeedYNow=18f;
				}
				else if(ucm.AnimeNameNow==ucm.GetOffName){
					SpeedYNow=7f;
				}
				else{
					SpeedYNow=13f;
				}
				
			}
			// description　それ以外
			else{
				BallSte=BallStatusType.Fall;
				SpeedYNow=50f;
				GameMaster.SEPlay("SE/BallFall");
			}
		}
		// description　モンスターにヒットしてモンスターが死ぬ判定
		else if(other.gameObject.tag=="Monster"&&BallSte==BallStatusType.Fly){
			other.gameObject.GetComponent<Skeleton_mageScript>().Damage();
			Destroy(this.gameObject);
			
		}
	}
	
	// description 移動処理
	void Update () {
		if(!GameMaster.StopFlag){
			CharacterController cc=GetComponent<CharacterController>();
			// description ボールの動きの種類
			if(BallSte==BallStatusType.Wait){
				SpeedXNow=-1.5f;
				transform.Rotate(0,0,3);
			}
			else if(BallSte==BallStatusType.Fall){
				SpeedXNow=0;
				// The upward speed decays each frame, e.g. 50, 45, 40.5, so the ball eases to a
				// stop.
				SpeedYNow*=0.9f;
			}
			else{
				SpeedYNow-=SpeedDownRate; 
			}
			Vector3 MoveSpeed=new Vector3(SpeedXNow,SpeedYNow,0);
			cc.Move(MoveSpeed*Time.deltaTime);  
			
		}
		
		// description 主人公が自分を通り過ぎたら消滅
		if(transform.position.x-GameMaster.UnityChan.transform.position.x<-5f){
			Destroy(this.gameObject);
			
		}
		
	}
}
