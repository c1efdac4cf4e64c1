/*
 * Heart pickup that sets its item kind on Start and spins about Z while unpaused.
 */
using UnityEngine;

public class HeartScript : ItemScirpt {

	// description 初期化
	void Start () {
		ItemName=GameMasterScript.ITEMNAME.Heart;
		
	}
	
	// description 回転処理
	void Update () {
		if(!GameMaster.StopFlag){
			transform.Rotate(0,0,5);
		}
	}
}
