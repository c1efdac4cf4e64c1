// Title, logo and help: the jobs of the scenes before stage selection.
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the title (LoadScene) and HelpScene, checking the licence text, the sign-up log, tap
/// handling, scene changes, the choice of language and the logo's draw order. Setting
/// CultureInfo.CurrentUICulture before Start selects the Japanese texts.
/// </summary>
public class StartTests : Play
{
	[Fact]
	public void TitleShowsTheLicenceSignsUpAndTheFirstTapLeadsToHelp ()
	{
		string opening = Start ("LoadScene", "wait 0.1");
		Assert.Contains ("sound Voice/Licence", opening);
		Assert.Contains ("log called SignupWithBaseNameCallback\nlog signed up as UnityChan-", opening);
		Assert.StartsWith ("These contents are licensed", Find<UILabel> ("LiceneLabel").text);

		string tap = Do ("tap 100 100");
		Assert.Contains ("sound SE/Tap", tap);
		Assert.NotNull (GameObject.Find ("Tap(Clone)"));
		string fade = Do ("tap 100 100", "wait 1");
		Assert.DoesNotContain ("sound SE/Tap", fade);
		// Splitting on the scene name and subtracting one counts the loads, so the second tap must
		// start exactly one move to HelpScene and play no tap sound.
		Assert.Equal (1, fade.Split ("scene HelpScene").Length - 1);
		Assert.Equal (1, PlayerPrefs.GetInt ("HELPFlag"));
	}

	[Fact]
	public void TitleOnALaterLaunchLeadsToStageSelect ()
	{
		// The first launch sets HELPFlag, so the second Start of the title goes to stage select
		// instead of help.
		Start ("LoadScene", "tap 1 1", "wait 1");
		Assert.Contains ("scene StageSelectScene", Start ("LoadScene", "tap 1 1", "wait 1"));
	}

	[Fact]
	public void TitleKeepsTheJapaneseNoticeInAJapaneseEnvironment ()
	{
		CultureInfo.CurrentUICulture = new CultureInfo ("ja-JP");
		Start ("LoadScene", "wait 0.1");
		Assert.StartsWith ("このコンテンツ", Find<UILabel> ("LiceneLabel").text);
	}

	[Fact]
	public void LogoIsDrawnInFrontOfTheInterface ()
	{
		Start ("LoadScene", "wait 0.1");
		// 4000 is Unity's Overlay queue, so both logo parts are drawn after the interface.
		Assert.Equal (4000, Find<Renderer> ("Logo").material.renderQueue);
		Assert.Equal (4000, Find<Renderer> ("LogoText").material.renderQueue);
	}

	[Fact]
	public void HelpShowsEnglishOutsideJapanAndATapLeadsToStageSelect ()
	{
		Start ("HelpScene", "wait 0.1");
		Assert.Equal ("How To Play", Find<UILabel> ("Title").text);
		Assert.StartsWith ("□Take the stars!", Find<UILabel> ("Info").text);
		Assert.Contains ("scene StageSelectScene", Do ("tap 5 5", "wait 1"));
	}

	[Fact]
	public void HelpShowsJapaneseInAJapaneseEnvironment ()
	{
		CultureInfo.CurrentUICulture = new CultureInfo ("ja-JP");
		Start ("HelpScene", "wait 0.1");
		Assert.Equal ("遊び方", Find<UILabel> ("Title").text);
		// The [FFFFFF] is an NGUI colour tag inside the label text.
		Assert.Contains ("星[FFFFFF]を集めて", Find<UILabel> ("Info").text);
	}
}
