using UnityEngine;

/// <summary>
/// Background piece that follows a share of the heroine's travel, so it scrolls slower than the floor.
/// </summary>
public class BackMoveScript : MonoBehaviour {
	//最後に置き直した時のユニティちゃんと自分のX
	public float UnityChanFastX;
	public float SelfFastX;
	//ユニティちゃんの移動量に対して動く割合
	public float MoveRate = 0.5f;
	GameObject UnityChan;

	void Start ()
	{
		UnityChan = GameObject.FindGameObjectWithTag ("Player");
		UnityChanFastX = UnityChan.transform.position.x;
		SelfFastX = transform.position.x;
	}

	void LateUpdate ()
	{
		Vector3 pos = transform.position;
		pos.x = SelfFastX + (UnityChan.transform.position.x - UnityChanFastX) * MoveRate;
		transform.position = pos;
	}
}
