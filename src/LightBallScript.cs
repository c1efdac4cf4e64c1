using UnityEngine;

/// <summary>
/// Light ball fired by the king: it flies left-up, left or left-down and is gone after LifeTime.
/// </summary>
public class LightBallScript : MonoBehaviour {

	public enum MoveTypeEnum{LeftUp,Left,LeftDown};
	public MoveTypeEnum MoveType;
	//飛ぶ速さ
	public float MoveSpeed=10.0f;
	//消えるまでの時間
	public float LifeTime=3.0f;

	void Start () {
		Destroy(gameObject,LifeTime);
	}

	// description 移動処理
	void Update () {
		Vector3 vec=transform.position;
		vec.x-=MoveSpeed*Time.deltaTime;
		// LeftUp rises and LeftDown sinks at half the horizontal speed; Left stays level.
		vec.y+=(1-(int)MoveType)*MoveSpeed*0.5f*Time.deltaTime;
		transform.position=vec;
	}
}
