/*
 * A warrior monster whose MonsterAction works in two stages. The call from Wait picks an action
 * (random for a boss), sets ActionRage and starts running. The call from Move enters Attack: slash
 * swings, enraged summons three flying skeletons, and shield charge just keeps charging.
 * MonsterMove drives it toward the player at a speed set by the action, handles the death fall and
 * star drop, and warps or removes it once it is far behind.
 */
using UnityEngine;

public class Skeleton_warriorScript : BossMonsterScipt
{
	public enum ActionType
	{
		shield_charge,
		attack_slash,
		enraged
	}
	
	public ActionType ActType;
	private readonly float MoveSpeed = 2.0f;
	private readonly float WarpDis = 10;
	private readonly float SlashDisRange = 30.0f;
	private readonly float SlashDisRangeMin = 3.0f;
	
	public override void StatusSet() {
		base.StatusSet();
		HP = 6;
		AttackName = "attack_slice";
	
		Anime[RunName].speed = 1.5f;
		Anime[AttackName].speed = 1.5f;
		// The clip is named after the enum value, so the animation names must match ActionType.
		Anime[ActionType.shield_charge.ToString()].speed = 2.0f;
	}
	
	public override bool MonsterAction() {
		if (Sta == State.Wait) {
			ActionRage = AttackRange;
			Sta = State.Move;
			AnimeNameNow = RunName;
			if (BOSSFlag) {
				// Range 0 to 2 maps evenly onto the three actions.
				int rand = Random.Range(0, 3);
				if (rand == 0) {
					ActType = ActionType.shield_charge;
				} else if (rand == 1) {
					ActType = ActionType.attack_slash;
				} else if (rand == 2) {
					ActType = ActionType.enraged;
				}
			}
			if (ActType == ActionType.shield_charge) {
				AnimeNameNow = ActType.ToString();
			}else{
				ActionRage *= 2;
			}
			Anime.CrossFade(AnimeNameNow, CroosFadeTime);
		} else if (Sta == State.Move && AnimeNameNow != AttackName) {
			Sta = State.Attack;
			if (ActType == ActionType.attack_slash) {
				Master.SEPlay("SE/Slash");
				AnimeNameNow = AttackName;
				Anime.CrossFade(AnimeNameNow, CroosFadeTime);
				float time = (Anime[AnimeNameNow].length / Anime[AnimeNameNow].speed) - CroosFadeTime - AnimationTimeNow;
				Invoke("CroosFadeIdleAnime", time);
		
			} else if (ActType == ActionType.enraged) {
				Master.SEPlay("SE/Enraged");
				AnimeNameNow = ActType.ToString();
				Anime.CrossFade(AnimeNameNow, CroosFadeTime);
				for (int i = 0; i < 3; i++) {
					Vector3 Bone = transform.position;
					Bone.y = 0.2f + i * 2.1f;
					Bone.x += 10;
					Instantiate(Resources.Load("Prefab/Monster/skeleton_fly_boss"), Bone, transform.rotation);
				}
			}
			return true;
		}
		return false;
	}
	
	public override void MonsterMove() {
		if (Sta == State.Move || Sta == State.Attack || (DeathFlag && DestroyTime > 0)) {
			CharacterController controller = GetComponent<CharacterController>();
			
			float y = 0;
			// A negative x moves toward smaller x, where the player is, since the gap below is
			// measured as own x minus the player's x.
			float x = -MoveSpeed;
			if (ActType == ActionType.shield_charge) {
				x *= 4;
			}else if (ActType == ActionType.attack_slash) {
				float diff = transform.position.x - Master.UnityChan.transform.position.x;
				// The slash speeds up as it closes in. At a gap of 15, the factor is (30/15)^1.1 ≈
				// 2.14, giving x ≈ -4.29. At the clamped minimum of 3, the factor is 10^1.1 ≈
				// 12.59, giving x ≈ -25.2. At 30 or more, it stays at -2.
				diff = Mathf.Max(SlashDisRangeMin, diff);
				if (diff < SlashDisRange) {
					x *= Mathf.Pow(SlashDisRange / diff, 1.1f);
				}
				
			}else if (ActType == ActionType.enraged) {
				if (Sta == State.Attack) {
					// While enraged it keeps pace with the player, and after 2 s of the clip it
					// turns into a shield charge.
					if (Anime[AnimeNameNow].time > 2.0f) {
						ActType = ActionType.shield_charge;
						AnimeNameNow = ActType.ToString();
						Anime.CrossFade(AnimeNameNow, CroosFadeTime);
					} else {
						x = MoveScipt.MoveSpeedNow;
					}
				}
			}
			if (DeathFlag) {
				SpeedY -= MoveScipt.Gravity * Time.deltaTime;
				y = SpeedY;
				// Death overrides the action speed, and a boss falls back 1.3 times faster.
				x = MoveScipt.MoveSpeedNow * DamageAnimeRate;
				if (BOSSFlag) {
					x *= 1.3f;
				}
				DestroyTime -= Time.deltaTime;
			}
			Vector3 moveDirection = new Vector3(x, y, 0);
			
			controller.Move(moveDirection * Time.deltaTime);
			
			
			if (Master.UnityChan.transform.position.x - transform.position.x > WarpDis) {
				
				if (BOSSFlag) {
					Warp();
				} else {
					Destroy(gameObject);
				}
			}
			
		} else if (DeathFlag && (!StarSetFlag)) {
			StarSetFlag = true;
			StarSet();
		}
	}

}
