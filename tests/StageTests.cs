// Stage play: running, flicks, items, pause, stage clear and game over.
using UnityEngine;
using Xunit;

/// <summary>
/// Drives Stage001_1 and Stage001_5 through scripted steps and checks the heroine, the scenery,
/// items, pause and the end of a stage. Start loads a stage and runs steps, Do runs more steps in
/// the same play, and RunTo advances the run. Start, Do and RunTo return text in which played
/// sounds and loaded scenes appear. PlayerPrefs records written by one clear are read back after a
/// second Start in the same test.
/// </summary>
public class StageTests : StagePlay
{
	[Fact]
	public void TheHeroineRunsAndTheFloorAndBackgroundFollow ()
	{
		Assert.Contains ("sound Voice/Boss", Start ("Stage001_1", "wait 0.5"));
		Assert.InRange (Heroine.MoveSpeedNow, 1f, 3f);
		Do ("wait 1.5");
		Assert.Equal (6f, Heroine.MoveSpeedNow);
		Assert.True (Heroine.animation.IsPlaying ("RUN00_F"));
		// Back0 follows at half the heroine's x: with her at 100 it sits at 50, so the background
		// scrolls slower than she runs.
		Assert.Equal (Heroine.transform.position.x * 0.5f, GameObject.Find ("Back0").transform.position.x, 3);

		float back = GameObject.Find ("Back0").transform.position.x;
		// Placing her at x 601 and waiting one short step shows the scenery catching up: Floor0
		// snaps to 1200 and Back0 shifts by about 520 in that step.
		Heroine.transform.position = new Vector3 (601, 0, 0);
		Do ("wait 0.05");
		Assert.Equal (1200f, GameObject.Find ("Floor0").transform.position.x);
		Assert.InRange (GameObject.Find ("Back0").transform.position.x - back, 520f, 520.5f);
	}

	[Fact]
	public void FlicksAttackJumpAndDropOneLaneForStamina ()
	{
		Start ("Stage001_1", "wait 2", "flick right");
		Assert.Equal ("POSE28", Heroine.AnimeNameNow);
		Do ("wait 1.1", "flick up");
		Assert.Equal ("JUMP00", Heroine.AnimeNameNow);
		Do ("wait 1.1");
		Assert.Equal (2.1f, Heroine.transform.position.y);
		Assert.Equal ("RUN00_F", Heroine.AnimeNameNow);
		Do ("flick down", "wait 1.1");
		Assert.Equal (0f, Heroine.transform.position.y);
		// Flicks spend stamina, and the next test shows that 5 is too little for one.
		Assert.Equal (70, Heroine.Stamina);
		Do ("tap 400 240", "flick down");
		Assert.Equal ("RUN00_F", Heroine.AnimeNameNow);
	}

	[Fact]
	public void AFlickWithoutEnoughStaminaDoesNothing ()
	{
		Start ("Stage001_1", "wait 1");
		Heroine.Stamina = 5;
		Do ("flick up");
		Assert.Equal ("RUN00_F", Heroine.AnimeNameNow);
		Assert.Equal (0, Heroine.LineNo);
	}

	[Fact]
	public void ItemsCountStarsRestoreStaminaAndSpeedUp ()
	{
		Assert.Contains ("item Heart x 20.00 y 0.00\n", Start ("Stage001_1", "wait 0.1", "show"));
		float turn = GameObject.Find ("Star").transform.rotation.y;
		Do ("wait 0.1");
		Assert.NotEqual (turn, GameObject.Find ("Star").transform.rotation.y);
		// Stamina is set to 80 first so that picking up the Heart can be seen restoring it to 100.
		Heroine.Stamina = 80;
		string run = RunTo (31);
		Assert.Equal (3, Master.StarNum);
		Assert.Equal (100, Heroine.Stamina);
		Assert.True (Heroine.MoveSpeedNow > 10);
		Assert.Contains ("sound SE/Star", run);
		Assert.Contains ("sound SE/Heart", run);
		Assert.Contains ("sound SE/Swirl", run);
		Assert.NotNull (GameObject.Find ("Swirl(Clone)"));
		Assert.Null (GameObject.Find ("Heart"));
	}

	[Fact]
	public void PauseStopsEverythingAndASecondClickGoesOn ()
	{
		Start ("Stage001_1", "wait 0.5", "click Pause");
		Transform star = GameObject.Find ("Star").transform;
		float x = Heroine.transform.position.x, time = Master.TimeNow, turn = star.rotation.y;
		Do ("wait 1");
		Assert.Equal (x, Heroine.transform.position.x);
		Assert.Equal (time, Master.TimeNow);
		Assert.Equal (turn, star.rotation.y);
		Do ("click Pause", "wait 0.1");
		Assert.True (Heroine.transform.position.x > x && Master.TimeNow > time && star.rotation.y > turn);

		RunTo (40);
		MonsterScript skeleton = GameObject.Find ("Skeleton").GetComponent<MonsterScript> ();
		// The clip time is kept from before the pause, so its growth after the second click shows
		// the clip resumed rather than restarted.
		float stab = skeleton.Anime ["attack_stab"].time;
		Do ("click Pause", "wait 1");
		Assert.Null (skeleton.Anime.playing);
		Do ("click Pause");
		Assert.True (skeleton.Anime.IsPlaying ("attack_stab"));
		Assert.True (skeleton.Anime ["attack_stab"].time > stab);
	}

	[Fact]
	public void ClearingAStageSavesItsRecordsAndAWorseRunKeepsThem ()
	{
		Start ("Stage001_1");
		string end = RunTo (150);
		float time = Master.TimeNow;
		Assert.Contains ("scene StageSelectScene", Do ("wait 1"));
		// The expected score is 4650 divided by the clear time, truncated, plus 3: a 31 second
		// clear gives 150 + 3 = 153.
		int xp = (int)(155 * 30 / time) + 3;
		Assert.Equal (xp.ToString (), PlayerPrefs.GetString ("Stage001_1_HighScore"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Stage001_1_StarNum"));
		Assert.Equal (time, PlayerPrefs.GetFloat ("Stage001_1_Time"), 3);
		Assert.Equal (xp.ToString (), Find<UILabel> ("ScoreLabel").text);

		Start ("Stage001_1");
		// A lower speed order gives a slower clear, and the saved score and time must stay those
		// of the first run.
		Heroine.MoveSpeedOrder = 3;
		RunTo (150);
		Do ("wait 1");
		Assert.Equal (xp.ToString (), PlayerPrefs.GetString ("Stage001_1_HighScore"));
		Assert.Equal (time, PlayerPrefs.GetFloat ("Stage001_1_Time"), 3);
	}

	[Fact]
	public void BeatingTheBossClearsABossStage ()
	{
		Start ("Stage001_5", "wait 1");
		// Setting BossEndFlag directly ends the boss stage without a fight.
		Master.BossEndFlag = true;
		Assert.Contains ("scene StageSelectScene", Do ("wait 1"));
		Assert.NotEqual ("", PlayerPrefs.GetString ("Stage001_5_HighScore"));
	}

	[Fact]
	public void DamageWithNoStaminaLeftEndsTheGameWithNothingSaved ()
	{
		Start ("Stage001_1");
		RunTo (25);
		// Stamina is cut to 20 before the jump so that the damage taken in the next 3.4 seconds
		// ends the game.
		Heroine.Stamina = 20;
		string run = Do ("flick up", "wait 3.4");
		Assert.Contains ("sound SE/DAMAGED01", run);
		Assert.True (Master.DeathFlag);
		Assert.Contains ("scene StageSelectScene", Do ("wait 1"));
		// An empty string means that no record was written for the failed run.
		Assert.Equal ("", PlayerPrefs.GetString ("Stage001_1_HighScore"));
	}
}
