// Stage selection: totals and rankings, choosing a stage, and the buttons.
using Kayac.Lobi.SDK;
using UnityEngine;
using Xunit;

public class StageSelectTests : Play
{
	static string Label (string path)
	{
		// Each part of the path names a direct child of the previous Transform, so a missing part
		// gives null and the next Find throws.
		Transform t = GameObject.Find ("ScrollView").transform;
		foreach (string name in path.Split ('/')) {
			t = t.Find (name);
		}
		return t.GetComponent<UILabel> ().text;
	}

	[Fact]
	public void OpeningTotalsTheRecordsAndSendsThemToTheRankings ()
	{
		PlayerPrefs.SetInt ("HELPFlag", 1);
		PlayerPrefs.SetString ("Stage001_1_HighScore", "120");
		PlayerPrefs.SetString ("Stage002_3_HighScore", "30");
		// The non-numeric score adds nothing: the total of 150 is 120 plus 30, and the 7 stars are
		// 3 plus 4.
		PlayerPrefs.SetString ("Stage001_2_HighScore", "abc");
		PlayerPrefs.SetInt ("Stage001_1_StarNum", 3);
		PlayerPrefs.SetInt ("Stage002_3_StarNum", 4);
		Start ("LoadScene", "tap 1 1");
		string opening = Do ("wait 1");
		Assert.Contains ("ad banner shown", opening);
		Assert.Equal ("150", Find<UILabel> ("ScoreLabel").text);
		Assert.Equal ("7", Find<UILabel> ("StarLabel").text);
		Assert.Contains ("log Total_XP 150 sent", opening);
		// The stars total is sent to Total_Star, while the score total appears only as a log line.
		Assert.Equal (7, LobiRankingAPIBridge.Scores ["Total_Star"]);
	}

	[Fact]
	public void OpeningSignsUpWhereSignInIsNotReady ()
	{
		string opening = Start ("StageSelectScene", "wait 0.1");
		Assert.Contains ("log signed up as", opening);
		// Signing up sends no score, so the rankings stay empty.
		Assert.Empty (LobiRankingAPIBridge.Scores);
	}

	[Fact]
	public void OpeningPlacesTheScrollViewAtTheLastPlayedStage ()
	{
		PlayerPrefs.SetString ("LastPlayStage", "Stage003_2");
		Start ("StageSelectScene", "wait 0.1");
		Assert.Equal (-4.875f, GameObject.Find ("ScrollView").transform.position.x);
		Assert.Equal (1560f, Find<UIPanel> ("ScrollView").clipOffset.x);
		Assert.Equal ("Stage003", Find<UITexture> ("BackTexture1").mainTexture.name);
	}

	[Fact]
	public void ChoosingAStageShowsItsRecordsAndASecondClickStartsIt ()
	{
		PlayerPrefs.SetString ("Stage002_3_HighScore", "88");
		// The time shows with two decimals, so 21.5 appears as 21.50.
		PlayerPrefs.SetFloat ("Stage002_3_Time", 21.5f);
		PlayerPrefs.SetInt ("Stage002_3_StarNum", 6);
		PlayerPrefs.SetString ("Stage001_1_HighScore", "10");
		Start ("StageSelectScene", "click Stage002_3");
		Assert.Equal ("Stage002", Find<UITexture> ("BackTexture1").mainTexture.name);
		Assert.True (Find<TweenAlpha> ("FadeAnime0").enabled && Find<TweenAlpha> ("FadeAnime3").enabled);
		Assert.Equal (new[] { "88", "21.50", "6" }, new[] { Label ("Stage002/ScoreBack/XPLabel"), Label ("Stage002/ScoreBack/TimeLabel"), Label ("Stage002/ScoreBack/StarLabel") });
		// Stage001_1 has a stored score, yet Stage001's label stays empty while Stage002_3 is the
		// chosen stage.
		Assert.Equal ("", Label ("Stage001/ScoreBack/XPLabel"));

		// A second click on the chosen stage starts it, stores it as LastPlayStage, and hides the
		// banner.
		string start = Do ("click Stage002_3", "wait 1");
		Assert.Equal ("Stage002_3", PlayerPrefs.GetString ("LastPlayStage"));
		Assert.Contains ("ad banner hidden", start);
		Assert.Contains ("scene Stage002_3", start);
	}

	[Fact]
	public void ChoosingAStageOfTheSameWorldKeepsTheBackground ()
	{
		Start ("StageSelectScene", "wait 0.1", "click Stage001_4", "wait 1");
		Assert.False (Find<TweenAlpha> ("FadeAnime0").enabled);
		// Choosing Stage001_4 gives no new background: BackTexture1 stays empty and the fade stays
		// off.
		Assert.Null (Find<UITexture> ("BackTexture1").mainTexture);
		// A stage with no stored stars shows 0.
		Assert.Equal ("0", Label ("Stage001/ScoreBack/StarLabel"));
	}

	[Fact]
	public void ButtonsOpenHelpVideosRankingsAndOffers ()
	{
		PlayerPrefs.SetInt ("HELPFlag", 1);
		Start ("LoadScene", "tap 1 1", "wait 1");
		Assert.Contains ("everyplay opens /feed/game", Do ("click Everyplay"));
		Assert.Contains ("ranking Total_XP UnityChan-", Do ("click Rank"));
		Assert.Contains ("ad offer wall opened", Do ("click More"));
		// A tap on the screen spawns a Tap copy at that point.
		Do ("tap 200 100");
		Assert.NotNull (GameObject.Find ("Tap(Clone)"));
		Assert.Contains ("scene HelpScene", Do ("click Info", "wait 1"));
	}

	[Fact]
	public void RankSignsUpWhereSignInIsNotReady ()
	{
		Start ("StageSelectScene", "wait 0.1");
		// Clearing the account makes Rank take the sign-up path again.
		LobiCoreBridge.Account = null;
		Assert.Contains ("log signed up as", Do ("click Rank"));
	}

	[Fact]
	public void ADragShowsNoTapEffect ()
	{
		// A flick is a drag rather than a tap, so no Tap copy appears.
		Start ("StageSelectScene", "wait 0.1", "flick right");
		Assert.Null (GameObject.Find ("Tap(Clone)"));
	}
}
