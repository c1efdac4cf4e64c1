/*
 * Makes the stage scroll without end by leapfrogging two floor pieces and two background pieces
 * ahead of the character. When the character passes the current piece, the other piece jumps
 * forward by two lengths and becomes the current one. Start gets the character from the master
 * script on the same object.
 */
using UnityEngine;


public class StageMoveScript : MonoBehaviour {
	public GameObject UnityChan;
	GameMasterScript Master;
	public GameObject[] FloorArray;
	public GameObject[] BackArray;
	/// <summary>
	/// Index of the piece the character is checked against; the index math only flips between 0 and
	/// 1.
	/// </summary>
	int FloorNo = 1; 
	int BackNo = 1; 
	readonly float FloorLength = 600.0f;
	readonly float BackLength = 260.0f;

	void Start ()
	{
		Master = gameObject.GetComponent<GameMasterScript>();
		UnityChan = Master.UnityChan;
		Master.SEPlay ("Voice/Boss");
	}

	
	void LateUpdate ()
	{
		if( UnityChan.transform.position.x > BackArray[BackNo].transform.position.x ){	
			int num = (BackNo == 0) ? 1 : 0;
			Vector3 pos = BackArray[num].transform.position;
			// Example: back pieces at x 0 and 260. Passing 260 moves piece 0 to 520.
			pos.x += BackLength*2.0f;
			BackArray[num].transform.position = pos;
			BackNo = num;
			// Gives BackMoveScript the character's x and the piece's x at the moment it jumps.
			BackArray[num].GetComponent<BackMoveScript>().UnityChanFastX = UnityChan.transform.position.x ;
			BackArray[num].GetComponent<BackMoveScript>().SelfFastX = BackArray[num].transform.position.x ;
		}

		if( UnityChan.transform.position.x > FloorArray[FloorNo].transform.position.x ){
			int num = (FloorNo == 0) ? 1 : 0;
			Vector3 pos = FloorArray[num].transform.position;
			pos.x += FloorLength*2.0f;
			FloorArray[num].transform.position = pos;
			FloorNo = num;
		}
	}
}
