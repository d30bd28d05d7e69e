/*
 * Drives the game through scripted input runs and checks the text each run prints, covering the
 * splash, the intro, the main menu buttons and quitting. Each test gives PlayerRun.Run a
 * newline-separated command script and inspects the returned log, or the screen dumps that
 * PlayerRun.Screens splits out of it.
 */
using System.Text.RegularExpressions;
using Xunit;

public class StartTests
{
	/// <summary>
	/// Reads the first number in the parentheses after the named texture, so 'texture "Intro_1"
	/// (-12,' gives -12; with no match, float.Parse gets an empty string and throws.
	/// </summary>
	static float X(string screen, string texture)
	{
		return float.Parse(Regex.Match(screen, "texture \"" + texture + "\" \\((-?\\d+),").Groups[1].Value);
	}

	[Fact]
	public void SplashShowsWithItsMusicAndEndsOnAClickOrByItself()
	{
		// the boot scene as the Player builds it hands over to the splash, with no exception
		string boot = PlayerRun.Run("wait 0.2\nscreen\nclick 480 320\nwait 0.2\nscreen");
		Assert.DoesNotContain("Exception", boot);
		string[] screens = PlayerRun.Screens(boot);
		Assert.Contains("Splash_2_DornezaTeam", screens[0]);
		Assert.Contains("Intro_1", screens[1]);

		string output = PlayerRun.Run("key Space\nwait 0.2\nscreen");
		Assert.Contains("[sound] play FenraNia", output);
		Assert.Contains("Intro_1", PlayerRun.Screens(output)[0]);

		// Without any input the splash is still up after 7.5 seconds and has handed over to the
		// intro by 8.5 seconds.
		screens = PlayerRun.Screens(PlayerRun.Run("wait 7.5\nscreen\nwait 1\nscreen"));
		Assert.Contains("Splash_2_DornezaTeam", screens[0]);
		Assert.Contains("Intro_1", screens[1]);
	}

	[Fact]
	public void IntroSlidesThenEndsOnAKeyOrByItself()
	{
		string output = PlayerRun.Run("click 480 320\nwait 1.5\nscreen\nwait 1\nscreen\nkey Space\nwait 0.5\nscreen");
		string[] screens = PlayerRun.Screens(output);
		Assert.Contains("[sound] play SMR_Intro", output);
		// A smaller first coordinate one second later means the image moved left.
		Assert.True(X(screens[1], "Intro_1") < X(screens[0], "Intro_1"), "the first intro image slides left");
		Assert.StartsWith("sceneMenu", screens[2]);

		// With no key pressed, the intro still reaches the menu within 14 seconds of the click.
		Assert.Contains("[scene] sceneMenu", PlayerRun.Run("click 480 320\nwait 14"));
	}

	[Theory]
	[InlineData(580, "sceneStore")]
	[InlineData(400, "sceneStore")]
	[InlineData(280, "sceneOption")]
	[InlineData(165, "sceneChoiceServer")]
	public void MainMenuButtonsPlayTheClickAndLoadTheirScene(int y, string scene)
	{
		string output = PlayerRun.Run(PlayerRun.ToMenu + "screen\nclick 800 " + y + "\nwait 1");
		string menu = PlayerRun.Screens(output)[0];
		foreach (string button in new[] { "Boutton_Play", "Boutton_Store", "Boutton_Options", "Boutton_Pad" })
			Assert.Contains("texture \"" + button + "\"", menu);
		Assert.Contains("label \"20000\"", menu);
		// An optional stop line may fall between the click sound and the scene change, and \s+
		// spans the line breaks.
		Assert.Matches("\\[sound\\] play FX_ButtonClic\\s+(\\[sound\\] stop FX_ButtonClic\\s+)?\\[scene\\] " + scene, output);
	}

	[Fact]
	public void EscapeOnTheMainMenuQuits()
	{
		string output = PlayerRun.Run(PlayerRun.ToMenu + "key Escape\nwait 1\nscreen");
		Assert.Contains("[quit]", output);
		// After quitting, the screen command in the script produces no dump.
		Assert.Empty(PlayerRun.Screens(output));
	}
}
