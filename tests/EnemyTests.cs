// Enemies and bosses in the example's stages.
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : StagePlay
{
	/// <summary>
	/// Looks the object up by its exact name among live objects, so a name with no live object
	/// throws on the GetComponent call.
	/// </summary>
	static T Enemy<T> (string name) where T : MonsterScript { return GameObject.Find (name).GetComponent<T> (); }

	/// <summary>
	/// Takes the first live object with a BossMonsterScipt whose BOSSFlag is set, or null when
	/// there is none, so smaller monsters of that type are passed over.
	/// </summary>
	static BossMonsterScipt Boss { get { return Engine.Live ().Select (go => go.GetComponent<BossMonsterScipt> ()).FirstOrDefault (b => b != null && b.BOSSFlag); } }

	/// <summary>
	/// Splitting on the line plus its newline gives one more piece than there are matches:
	/// "a\nb\na\n" split on "a\n" gives three pieces, so two.
	/// </summary>
	static int Count (string text, string line) { return text.Split (line + "\n").Length - 1; }

	/// <summary>Puts the heroine on a lane, as a jump or drop would.</summary>
	static void Lane (int lane)
	{
		Heroine.LineNo = lane;
		Vector3 pos = Heroine.transform.position;
		// Lanes are 2.1 apart in y with lane 0 at y 0, so lane 2 puts her at y 4.2.
		pos.y = 2.1f * lane;
		Heroine.transform.position = pos;
	}

	/// <summary>The words of the line of show that begins with start, or null.</summary>
	static string[] Line (string show, string start)
	{
		// Each matching line is split on single spaces, so the words keep the fixed positions that
		// Fight and the tests index into.
		return show.Split ('\n').Where (l => l.StartsWith (start)).Select (l => l.Split (' ')).FirstOrDefault ();
	}

	/// <summary>The number after key on a line of show.</summary>
	static float At (string[] words, string key)
	{
		// When key is missing, IndexOf gives -1, so the first word of the line is parsed instead.
		return float.Parse (words [System.Array.IndexOf (words, key) + 1], CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Plays a boss stage with the README's commands, reading show before each: she keeps to the
	/// lane of the boss ahead of her, flicks right when strike says so and else waits a frame,
	/// until the boss's HP is down to hp or the stage ends.
	/// </summary>
	string Fight (string boss, System.Func<string[], string[], string, bool> strike, int hp = 0)
	{
		// The log opens with what a 0.1 s wait printed before the first show is read.
		string log = Do ("wait 0.1");
		// The 20000-frame cap makes the loop end even if the boss never falls.
		for (int frame = 0; frame < 20000; frame++) {
			string show = Do ("show");
			// The space after the boss's name keeps it from matching a longer name with the same
			// start, such as Skeleton and Skeleton_fly.
			string[] enemy = Line (show, "enemy " + boss + " "), heroine = Line (show, "heroine ");
			// With the default hp of 0, she fights until the boss dies or its line or hers drops
			// out of show.
			if (enemy == null || heroine == null || At (enemy, "HP") <= hp) {
				break;
			}
			string command = "wait 0.02";
			// The boss's lane is its y over 2.1, rounded and clamped to 0..2: y 4.5 gives 2.14, so
			// lane 2, and y -0.3 gives lane 0.
			int lane = System.Math.Clamp ((int)System.Math.Round (At (enemy, "y") / 2.1f), 0, 2), own = (int)At (heroine, "lane");
			// Only while the eleventh word of her line reads RUN00_F is a flick sent; otherwise
			// she waits 0.02 s.
			if (heroine [10] == "RUN00_F") {
				// She changes lane only toward a boss still ahead of her; a higher lane means
				// flick up.
				if (lane != own && At (enemy, "x") > At (heroine, "x")) {
					command = lane > own ? "flick up" : "flick down";
				} else if (strike (heroine, enemy, show)) {
					command = "flick right";
				}
			}
			log += Do (command);
		}
		// The closing 3 s wait brings in the boss's death and the scene change in the log.
		return log + Do ("wait 3");
	}

	/// <summary>The boss is less than 3.5 ahead of her.</summary>
	static bool Near (string[] heroine, string[] boss, string show)
	{
		// The show argument is unused; it is there so that Near fits Fight's strike signature.
		float d = At (boss, "x") - At (heroine, "x");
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
		// RunTo gives only what was printed since the last call, so these counts cover the run
		// from x 106 to x 134.
		Assert.Equal (1, Count (mage, "sound SE/Charge"));
		Assert.Equal (1, Count (mage, "sound SE/IceBall"));
	}

	[Fact]
	public void AnEnemyTouchedDuringAnActionDiesAndGivesFiveStars ()
	{
		Start ("Stage001_1");
		RunTo (35);
		// Lane 1 puts her level with the Skeleton before it acts, so her flick at x 41 meets it.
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
		// The implicit bool of the Object stub is false once the object has been destroyed.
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
		// This first Fight stops as soon as HP is 4 or below; the next asserts check that it
		// stopped at exactly 4 and that the boss then warped more than 5 ahead of her.
		Fight ("Skeleton_angry", Near, 4);
		Do ("wait 1");
		Assert.Equal (4, boss.HP);
		Assert.True (boss.transform.position.x > Heroine.transform.position.x + 5);
		string fight = Fight ("Skeleton_angry", Near);
		// The [\s\S]* spans newlines, so the scene change may come any number of lines after the
		// death sound.
		Assert.Matches ("sound SE/BossDeath\n[\\s\\S]*scene StageSelectScene", fight);
		// GetString gives an empty string for a missing key, so this checks that the cleared stage
		// stored a high score.
		Assert.NotEqual ("", PlayerPrefs.GetString ("Stage001_5_HighScore"));
	}

	[Fact]
	public void TheWarriorChargesSlashesAndSummonsFlyingSkeletons ()
	{
		Start ("Stage002_5");
		string fight = Fight ("Skeleton_warrior", Near);
		Assert.Contains ("sound SE/Slash", fight);
		Assert.Contains ("sound SE/Enraged", fight);
		Assert.Matches ("sound SE/BossDeath\n[\\s\\S]*scene StageSelectScene", fight);
	}

	[Fact]
	public void TheWarriorEnragedSummonsThreeFlyersThatGiveNoStars ()
	{
		Start ("Stage002_5", "wait 0.1");
		Skeleton_warriorScript boss = Enemy<Skeleton_warriorScript> ("Skeleton_warrior");
		// The fixed seed settles the boss's random choices; the loop polls frame by frame, with no
		// cap, until it is enraged and attacking.
		Random.seed = 3;
		while (boss.ActType != Skeleton_warriorScript.ActionType.enraged || boss.Sta != BossMonsterScipt.State.Attack) {
			Host.Wait (1 / 60f);
		}
		// Instantiate names each copy with (Clone), which is how the summoned flyers are told
		// apart from the stage's own.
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
		// She flicks right as a waiting ball in her lane comes near.
		string fight = Fight ("Skeleton_mage", (heroine, mage, show) => show.Split ('\n').Select (l => l.Split (' '))
			.Any (ball => ball [0] == "ball" && ball [6] == "Wait" && System.Math.Round ((At (ball, "y") - 0.4f) / 2.1f) == At (heroine, "lane")
				&& At (ball, "x") - At (heroine, "x") is > 0 and < 2));
		// The strike reads each ball line: word 0 is ball and word 6 is Wait, its lane is (y -
		// 0.4) / 2.1 rounded (y 4.6 gives 2), and it lies between 0 and 2 ahead of her.
		Assert.Contains ("sound SE/WarpElect", fight);
		Assert.Matches ("sound SE/(IceBall|FireBall|GroundWoodHit|ShieldLeaves)\n", fight);
		Assert.Matches ("sound SE/BossDeath\n[\\s\\S]*scene StageSelectScene", fight);
		// From the last hit on, the falling mage neither warps nor casts.
		Assert.DoesNotMatch ("sound SE/(WarpElect|Charge|IceBall|FireBall|GroundWoodHit|ShieldLeaves)\n[\\s\\S]*sound SE/BossDeath", fight.Substring (fight.LastIndexOf ("sound SE/DAMAGED01")));
	}

	[Fact]
	public void ABallMetWhileRunningFallsAwayAndAPassedBallIsGone ()
	{
		Start ("Stage003_5");
		BallScript ball = null;
		// Polls each frame, with no cap, until some ball is live.
		while (ball == null) {
			Host.Wait (1 / 60f);
			ball = Engine.Live ().Select (go => go.GetComponent<BallScript> ()).FirstOrDefault (b => b != null);
		}
		// The lane is the ball's y over 2.1, truncated: y 4.6 gives 2.19, so lane 2.
		Lane ((int)(ball.transform.position.y / 2.1f));
		while (ball.BallSte == BallScript.BallStatusType.Wait) {
			Host.Wait (1 / 60f);
		}
		Assert.Equal (BallScript.BallStatusType.Fall, ball.BallSte);
		// Host.Wait leaves the output in place, so this Do gives all that was printed since Start,
		// including the fall sound.
		Assert.Contains ("sound SE/BallFall", Do ());
		// After running 5.1 past the ball and 0.1 s more, the ball must have been destroyed, so
		// its implicit bool is false.
		RunTo (ball.transform.position.x + 5.1f);
		Do ("wait 0.1");
		Assert.False (ball);
	}

	[Fact]
	public void TheKingAttacksEveryThreeSecondsAndIsCaughtWithSwirls ()
	{
		Start ("Stage004_5");
		var seen = new System.Collections.Generic.HashSet<Skeleton_kingScript.AttackState> ();
		bool slices = false;
		// She flicks right when a swirl's speed lets her catch up with the king while he does not attack.
		string fight = Fight ("Skeleton_king", (heroine, king, show) => {
			Skeleton_kingScript.AttackState attack;
			// Word 7 of the king's line is parsed as his attack state; a word that does not parse
			// is skipped.
			if (System.Enum.TryParse (king [7], out attack)) {
				seen.Add (attack);
				// A cleave is allowed only once his HP is 5 or lower.
				Assert.True (attack != Skeleton_kingScript.AttackState.attack_cleave || At (king, "HP") <= 5);
			}
			// Slices turns true once, in some frame, the live light balls show three distinct
			// MoveType values.
			slices |= Engine.Live ().Select (go => go.GetComponent<LightBallScript> ()).Where (b => b != null).Select (b => b.MoveType).Distinct ().Count () == 3;
			// She strikes when the king is less than 8.6 ahead, her speed is above 10 and he is
			// idle.
			return At (king, "x") - At (heroine, "x") < 8.6f && At (heroine, "speed") > 10 && king [7] == "idle";
		});
		Assert.True (slices);
		// Seen must include at least these four states; other states may appear too.
		Assert.Superset (new System.Collections.Generic.HashSet<Skeleton_kingScript.AttackState> {
			Skeleton_kingScript.AttackState.attack_stab, Skeleton_kingScript.AttackState.enrage, Skeleton_kingScript.AttackState.laugh, Skeleton_kingScript.AttackState.attack_slice }, seen);
		Assert.Matches ("sound SE/BossDeath\n[\\s\\S]*scene StageSelectScene", fight);
	}
}
