/*
 * Each test runs Host.Main on one scene with a script of commands fed through standard input, then
 * checks the text captured from standard output, or the saved PlayerPrefs values. The constructor
 * deletes the PlayerPrefs file and sets an English culture, so a saved language choice or the
 * machine's own language cannot carry into the next test.
 */
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// This is the tail of a "look" line in the ball scene after the text name: the language, voice
	/// and store buttons, then " on " and the start of the background colour.
	/// </summary>
	const string Look = ", lang, voice on, store on RGBA(";

	public GameTests()
	{
		File.Delete(PlayerPrefs.file);
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
	}

	static string Run(string scene, string commands)
	{
		var output = new StringWriter();
		System.Console.SetOut(output);
		System.Console.SetIn(new StringReader(commands));
		Host.Main(new[] { scene });
		return output.ToString();
	}

	[Fact]
	public void SplashShowsTheLogoThenLoadsTheBall()
	{
		// The logo is still shown after 0.9 s of frames, the load comes within the next 0.1 s, and
		// the following wait lets the host build the ball scene.
		Assert.Equal("logo\nlogo\nLoad 1Scen\nball, ENG text 0" + Look + "0.000, 0.000, 1.000, 1.000)\n", Run("Splash", "look\nwait 0.9\nlook\nwait 0.1\nwait 0.1\nlook"));
	}

	[Fact]
	public void MultiLangSavesTheChoiceAndSkipsItOnceSavedUnlessBack()
	{
		Assert.Equal("Load 1scen\n", Run("MultiLang", "touch 540 1060"));
		Assert.Equal(2, PlayerPrefs.GetInt("lang"));
		Assert.Equal("Load 1scen\n", Run("MultiLang", ""));
		PlayerPrefs.SetInt("Back", 1);
		// With "Back" set, the language choices are drawn instead of being skipped, and choosing
		// one clears "Back" again.
		Assert.Equal("RUS, ENG\nLoad 1scen\n", Run("MultiLang", "look\ntouch 540 860"));
		Assert.Equal(1, PlayerPrefs.GetInt("lang"));
		Assert.Equal(0, PlayerPrefs.GetInt("Back"));
	}

	[Fact]
	public void ShakeGivesAnAnswerWithItsVoiceASecondLater()
	{
		// The \1 backreference ties the voice number to the text number shown later; the second
		// shake, given while an answer is pending, prints nothing.
		Assert.Matches(@"^Play shake sound\nVibrate\nball, lang, [^\n]*0.000, 0.000, 0.000, 1.000\)\nPlay ENG voice (1?\d)\nball, ENG text \1, [^\n]*\n$", Run("1scen", "shake\nlook\nshake\nwait 1.1\nlook"));
	}

	[Fact]
	public void TapShowsText20AndIsIgnoredWhileItsSoundPlays()
	{
		Assert.Equal("Play tap sound\nball, ENG text 20" + Look + "0.000, 0.000, 0.000, 1.000)\nPlay tap sound\n", Run("1scen", "touch 540 960\ntouch 540 960\nlook\nwait 0.3\ntouch 540 960"));
	}

	[Fact]
	public void LanguageButtonSwitchesTexts()
	{
		Assert.Matches(@"RUS text 0.*\n.*\n.*ENG text 0", Run("1scen", "touch 65 75\nwait 0.1\nlook\ntouch 65 75\nwait 0.1\nlook"));
	}

	[Fact]
	public void VoiceButtonSilencesTheAnswer()
	{
		Assert.Equal("Play tap sound\nPlay shake sound\nVibrate\n", Run("1scen", "touch 1015 75\nshake\nwait 1.1"));
	}

	[Fact]
	public void StoreButtonOpensTheStorePage()
	{
		Assert.Equal("Open https://play.google.com/store/apps/details?id=com.MelteTia.MagicBall\n", Run("1scen", "touch 540 50"));
	}

	[Fact]
	public void BackQuits()
	{
		Assert.Equal("Quit\n", Run("1scen", "back\nlook"));
		Assert.Equal("Quit\n", Run("MultiLang", "back\nlook"));
	}

	[Fact]
	public void BackgroundTakesTheColourOfTheAnswerGroup()
	{
		var ball = (BollScript)Host.Build("1scen");
		// The pairs check each group edge: 0–4 blue, 5–9 green, 10–14 orange, 15–19 red and 20
		// black.
		foreach (var (number, colour) in new[] { (0, ball.blueColor), (5, ball.greenColor), (4, ball.blueColor), (10, ball.orangeColor), (9, ball.greenColor), (15, ball.redColor), (14, ball.orangeColor), (20, Color.black), (19, ball.redColor) })
		{
			ball.setTextNumber = number;
			ball.ColorSet();
			Assert.Equal(colour, ball.background.renderer.material.color);
		}
	}

	[Fact]
	public void LanguageAtStartIsTheSavedChoiceElseTheSystem()
	{
		CultureInfo.CurrentCulture = new CultureInfo("ru-RU");
		Assert.StartsWith("ball, RUS text 0", Run("1scen", "look"));
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Assert.StartsWith("ball, ENG text 0", Run("1scen", "look"));
		PlayerPrefs.SetInt("lang", 1);
		Assert.StartsWith("ball, RUS text 0", Run("1scen", "look"));
	}
}
