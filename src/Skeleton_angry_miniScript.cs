/*
 * Non-boss angry skeleton with 1 HP that drops five stars.
 */
using UnityEngine;

public class Skeleton_angry_miniScript : Skeleton_angryScript {
	
	public override void StatusSet () {
		base.StatusSet ();
		BOSSFlag = false;
		StartNum = 5;
		HP = 1;
	}
	
}
