/*
 * Star pickup that sets its item kind on Start and spins about Y while unpaused.
 */
using UnityEngine;

public class StarScirpt : ItemScirpt {
	
	// description　初期化
	void Start () {
		ItemName=GameMasterScript.ITEMNAME.Star;
		
	}
	// description　回転処理
	void Update () {
		if(!GameMaster.StopFlag){
			transform.Rotate(0,5,0);
		}
	}
}
