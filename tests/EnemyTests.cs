// Enemies and bosses in the example's stages.
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : StagePlay
{
	static T Enemy<T> (string name) where T : MonsterScript { return GameObject.Find (name).GetComponent<T> (); }

	static BossMonsterScipt Boss { get { return Engine.Live ().Select (go => go.GetComponent<BossMonsterScipt> ()).FirstOrDefault (b => b != null && b.BOSSFlag); } }

	static int Count (string text, string line) { return text.Split (line + "\n").Length - 1; }

	/// <summary>Puts the heroine on a lane, as a jump or drop would.</summary>
	static void Lane (int lane)
	{
		Heroine.LineNo = lane;
		Vector3 pos = Heroine.transform.position;
		pos.y = 2.1f * lane;
		Heroine.transform.position = pos;
	}

	/// <summary>
	/// Plays a boss stage: she keeps to the boss's lane and flicks right when strike says so, her
	/// stamina topped up, until the boss is beaten or the frames run out.
	/// </summary>
	string Fight (System.Func<BossMonsterScipt, bool> strike, int frames = 20000)
	{
		Do ("wait 0.1");
		for (int i = 0; i < frames && Boss != null && !Boss.DeathFlag; i++) {
			int lane = (int)System.Math.Round (Boss.transform.position.y / 2.1f);
			if (Heroine.AnimeNameNow == Heroine.RunName && lane != Heroine.LineNo && lane >= 0 && lane <= 2) {
				Lane (lane);
			}
			if (Heroine.AnimeNameNow == Heroine.RunName && strike (Boss)) {
				Heroine.Stamina = 100;
				Host.Command ("flick right");
			} else {
				Host.Wait (1 / 60f);
			}
		}
		return Do ("wait 3");
	}

	static bool Near (BossMonsterScipt boss)
	{
		float d = boss.transform.position.x - Heroine.transform.position.x;
		return d > 0 && d < 3.5f;
	}

	[Fact]
	public void SmallEnemiesActWhenTheHeroineComesNear ()
	{
		Start ("Stage001_1");
		RunTo (40);
		Assert.Equal ("attack_stab", Enemy<MonsterScript> ("Skeleton").AnimeNameNow);
		RunTo (55);
		Assert.Equal ("attack", Enemy<MonsterScript> ("Monguer").AnimeNameNow);
		Transform fly = GameObject.Find ("Skeleton_fly").transform;
		float y = fly.position.y;
		RunTo (70);
		Assert.NotEqual (y, fly.position.y);
		Assert.Equal ("skeleton_attack", Enemy<MonsterScript> ("Skeleton_fly").AnimeNameNow);
		RunTo (92);
		Skeleton_angry_miniScript angry = Enemy<Skeleton_angry_miniScript> ("Skeleton_angry_mini");
		Assert.Equal ("run", angry.AnimeNameNow);
		Assert.True (angry.transform.position.x < 105);
		RunTo (96);
		Assert.Equal ("attack_stab", angry.AnimeNameNow);
		RunTo (106);
		Skeleton_warrior_miniScript warrior = Enemy<Skeleton_warrior_miniScript> ("Skeleton_warrior_mini");
		Assert.Equal ("shield_charge", warrior.AnimeNameNow);
		Assert.True (warrior.transform.position.x < 120);
		string mage = RunTo (134);
		Assert.Equal (1, Count (mage, "sound SE/Charge"));
		Assert.Equal (1, Count (mage, "sound SE/IceBall"));
	}

	[Fact]
	public void AnEnemyTouchedDuringAnActionDiesAndGivesFiveStars ()
	{
		Start ("Stage001_1");
		RunTo (35);
		Lane (1);
		RunTo (41);
		MonsterScript skeleton = Enemy<MonsterScript> ("Skeleton");
		Assert.Contains ("sound SE/DAMAGED01", Do ("flick right", "wait 1"));
		Assert.True (skeleton.DeathFlag);
		Assert.True (skeleton.transform.position.y > 2.1f);
		string death = Do ("wait 3");
		Assert.Contains ("sound SE/MonsterDeath", death);
		Assert.Equal (5, Count (death, "sound SE/Star"));
		Assert.Equal (8, Master.StarNum);
		Assert.False (skeleton);
	}

	[Fact]
	public void TheFlyBossGivesNoStars ()
	{
		Start ("Stage001_1");
		RunTo (80);
		Lane (2);
		RunTo (86);
		string death = Do ("flick right", "wait 4");
		Assert.Contains ("sound SE/MonsterDeath", death);
		Assert.Equal (3, Master.StarNum);
	}

	[Fact]
	public void RunningIntoAnEnemyHurtsTheHeroine ()
	{
		Start ("Stage001_1");
		RunTo (35);
		Lane (1);
		string hit = RunTo (44.5f);
		Assert.Contains ("sound SE/DAMAGED01", hit);
		Assert.Equal ("DAMAGED01", Heroine.AnimeNameNow);
		Assert.Equal (75, Heroine.Stamina);
		Assert.False (Enemy<MonsterScript> ("Skeleton").DeathFlag);
	}

	[Fact]
	public void TheAngrySkeletonTakesFiveHitsWarpingAheadThenTheStageIsCleared ()
	{
		Start ("Stage001_5");
		Skeleton_angryScript boss = Enemy<Skeleton_angryScript> ("Skeleton_angry");
		RunTo (31);
		Assert.Equal ("run", boss.AnimeNameNow);
		Assert.True (boss.transform.position.x < 45);
		while (!Near (boss)) {
			Host.Wait (1 / 60f);
		}
		Do ("flick right", "wait 1");
		Assert.Equal (4, boss.HP);
		Assert.True (boss.transform.position.x > Heroine.transform.position.x + 5);
		string fight = Fight (Near);
		Assert.Matches ("sound SE/BossDeath\n[\\s\\S]*scene StageSelectScene", fight);
		Assert.NotEqual ("", PlayerPrefs.GetString ("Stage001_5_HighScore"));
	}

	[Fact]
	public void TheWarriorChargesSlashesAndSummonsFlyingSkeletons ()
	{
		Start ("Stage002_5");
		string fight = Fight (Near);
		Assert.Contains ("sound SE/Slash", fight);
		Assert.Contains ("sound SE/Enraged", fight);
		Assert.Matches ("sound SE/BossDeath\n[\\s\\S]*scene StageSelectScene", fight);
	}

	[Fact]
	public void TheWarriorEnragedSummonsThreeFlyersThatGiveNoStars ()
	{
		Start ("Stage002_5", "wait 0.1");
		Skeleton_warriorScript boss = Enemy<Skeleton_warriorScript> ("Skeleton_warrior");
		Random.seed = 3;
		while (boss.ActType != Skeleton_warriorScript.ActionType.enraged || boss.Sta != BossMonsterScipt.State.Attack) {
			Host.Wait (1 / 60f);
		}
		var flyers = Engine.Live ().Where (go => go.name == "skeleton_fly_boss(Clone)").ToList ();
		Assert.Equal (3, flyers.Count);
		Assert.All (flyers, f => Assert.InRange (f.transform.position.x - boss.transform.position.x, 9.8f, 10f));
		Do ("wait 0.1");
		Assert.All (flyers, f => Assert.Equal (0, f.GetComponent<MonsterScript> ().StartNum));
	}

	[Fact]
	public void TheMageIsBeatenWithBallsFlownIntoIt ()
	{
		Start ("Stage003_5", "wait 0.1");
		Assert.Equal (8, Boss.HP);
		string fight = Fight (boss => Engine.Live ().Any (go => go.GetComponent<BallScript> ()?.BallSte == BallScript.BallStatusType.Wait
			&& System.Math.Abs (go.transform.position.y - 0.4f - Heroine.transform.position.y) < 0.5f
			&& go.transform.position.x - Heroine.transform.position.x is > 0 and < 2));
		Assert.Contains ("sound SE/WarpElect", fight);
		Assert.Matches ("sound SE/(IceBall|FireBall|GroundWoodHit|ShieldLeaves)\n", fight);
		Assert.Matches ("sound SE/BossDeath\n[\\s\\S]*scene StageSelectScene", fight);
	}

	[Fact]
	public void ABallMetWhileRunningFallsAwayAndAPassedBallIsGone ()
	{
		Start ("Stage003_5");
		BallScript ball = null;
		while (ball == null) {
			Host.Wait (1 / 60f);
			ball = Engine.Live ().Select (go => go.GetComponent<BallScript> ()).FirstOrDefault (b => b != null);
		}
		Lane ((int)(ball.transform.position.y / 2.1f));
		while (ball.BallSte == BallScript.BallStatusType.Wait) {
			Host.Wait (1 / 60f);
		}
		Assert.Equal (BallScript.BallStatusType.Fall, ball.BallSte);
		Assert.Contains ("sound SE/BallFall", Do ());
		RunTo (ball.transform.position.x + 5.1f);
		Do ("wait 0.1");
		Assert.False (ball);
	}

	[Fact]
	public void TheKingAttacksEveryThreeSecondsAndIsCaughtWithSwirls ()
	{
		Start ("Stage004_5");
		Skeleton_kingScript boss = Enemy<Skeleton_kingScript> ("Skeleton_king");
		var seen = new System.Collections.Generic.HashSet<Skeleton_kingScript.AttackState> ();
		bool slices = false;
		string fight = Fight (king => {
			if (king.Sta == BossMonsterScipt.State.Attack) {
				seen.Add (boss.AtkSta);
				Assert.True (boss.AtkSta != Skeleton_kingScript.AttackState.attack_cleave || boss.HP <= 5);
			}
			slices |= Engine.Live ().Select (go => go.GetComponent<LightBallScript> ()).Where (b => b != null).Select (b => b.MoveType).Distinct ().Count () == 3;
			return king.transform.position.x - Heroine.transform.position.x < 8.6f && Heroine.MoveSpeedNow > 10 && king.Sta != BossMonsterScipt.State.Attack;
		});
		Assert.True (slices);
		Assert.Superset (new System.Collections.Generic.HashSet<Skeleton_kingScript.AttackState> {
			Skeleton_kingScript.AttackState.attack_stab, Skeleton_kingScript.AttackState.enrage, Skeleton_kingScript.AttackState.laugh, Skeleton_kingScript.AttackState.attack_slice }, seen);
		Assert.Matches ("sound SE/BossDeath\n[\\s\\S]*scene StageSelectScene", fight);
	}
}
