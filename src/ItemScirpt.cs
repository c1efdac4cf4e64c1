/*
 * Base pickup: when the player touches it, it reports ItemName to the game master, plays a sound
 * and spawns an effect both chosen by that name, then removes itself. Subclasses set ItemName in
 * Start.
 */
using UnityEngine;

public class ItemScirpt : MonoBehaviour {
	//種類名
	public GameMasterScript.ITEMNAME ItemName;
	public GameMasterScript GameMaster;
	private void Awake() {
		
		GameMaster=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameMasterScript>();
		
	}
	
	//プレイヤーが接触したら
	private void OnTriggerEnter(Collider other) {
		//プレイヤーが接触したら
		if(other.gameObject.tag=="Player"){
			
			//アイテムのゲット処理へ
			GameMaster.ItemGet(ItemName);
			//アイテムのSEを鳴らす
			GameMaster.SEPlay("SE/"+ItemName.ToString());
			Vector3 vec=other.gameObject.transform.position;
			vec.y+=1.1f;
			vec.z-=0.25f;
			//オブジェクトを生成
			GameObject obj=
				Instantiate(
					Resources.Load
					("Effect/"+ItemName.ToString()),vec,
					Quaternion.identity
			) as GameObject;
			// Parented to the player so the effect follows them after the item is gone.
			obj.transform.parent=other.gameObject.transform;
			//オブジェクトを消去
			Destroy(obj,obj.particleSystem.duration+obj.particleSystem.startLifetime);
			Destroy (this.gameObject);
		}
		
	}
}
