/*
 * A non-boss mage with one HP. It warps only while more than 2 units ahead and within ActionRage
 * of a player moving at least at its ordered speed, and only while ActionFlag is set. UpDownWarp
 * skips the lane hop because BOSSFlag is false, and its attack timer then fires MonsterAction.
 * Once dead, it only runs DeathMove.
 */
using UnityEngine;

public class Skeleton_mage_miniScript : Skeleton_mageScript
{
	public override void StatusSet() {
		base.StatusSet();
		HP = 1;
		StartNum = 5;
		BOSSFlag = false;
		ActionRage = 10;
	}
	
	public override void Update() {
		StopJudge();
		if (StopFlag) return;
		if (!DeathFlag) {
			if (transform.position.x - Master.UnityChan.transform.position.x < ActionRage && Master.UnityChan.GetComponent<UnityChanMoveScipt>().MoveSpeedNow >= Master.UnityChan.GetComponent<UnityChanMoveScipt>().MoveSpeedOrder) {
				if (transform.position.x > Master.UnityChan.transform.position.x + 2.0f && ActionFlag) {
					UpDownWarp();
					// Cleared so that this mage warps at most once while the flag stays off.
					ActionFlag = false;
				}
			}
			if (AttackWaitTime > 0) {
				AttackWaitTime -= Time.deltaTime;
				if (AttackWaitTime <= 0) {
					MonsterAction();
				}
			}
		} else {
			DeathMove();
		}
	}

	// The return to idle that UpDownWarp schedules must not arm a second warp.
	public override void CroosFadeIdleAnime() {
		base.CroosFadeIdleAnime();
		ActionFlag = false;
	}
}
