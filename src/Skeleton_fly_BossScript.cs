/*
 * Flying skeleton that spawns no stars, because StartNum is set to 0 after the parent's Start.
 */
using UnityEngine;

public class Skeleton_fly_BossScript : Skeleton_flyScript {



	//継承元より
	//初期設定
	public override  void Start () {
		
		base.Start ();
		StartNum = 0;
	}
}
