/*
 * A non-boss warrior with one HP and a StartNum of 5.
 */
using UnityEngine;

public class Skeleton_warrior_miniScript : Skeleton_warriorScript
{

	public override void StatusSet() {
		base.StatusSet();
		HP = 1;
		StartNum = 5;
		BOSSFlag = false;
	}
}
