/*
 * Drives the Player from start to finish. Each test builds a script of text commands (clicks at
 * 960x640 GUI points, waits, keys and `screen` prints), runs it through PlayerRun.Run, and checks
 * the printed output. Screens reads the `screen` dumps, and regexes read the scene changes and the
 * banana count. Runs that share a data directory show what an earlier start saved. Profiles are
 * prepared in the test process with InProcessGame.WriteProfile, and MenuRuleTests calls the game's
 * classes directly. Both classes join InProcessGame.Collection, so xUnit does not run them in
 * parallel with that collection's other tests.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The menus reached from the main menu, each run through the Player.</summary>
[Collection(InProcessGame.Collection)]
public class MenuTests
{
	// GUI points of the buttons (960x640)
	const string Play = "click 800 580\nwait 1\n", Store = "click 800 400\nwait 1\n", Options = "click 800 280\nwait 1\n";
	/// <summary>
	/// Every constant ends in a newline, so any concatenation of them stays a script of one command
	/// per line.
	/// </summary>
	const string Left = "click 160 180\nwait 1.2\n", Right = "click 800 180\nwait 1.2\n";
	const string Back = "click 160 590\nwait 1\n", Escape = "key Escape\nwait 1\n";
	const string StoreButton = "click 480 590\nwait 0.5\n", MoreCoins = "click 840 535\nwait 1\n";
	const string BuyLevel = "click 540 500\nwait 0.5\n", LevelFacebook = "click 845 510\nwait 0.5\n", LevelStats = "click 520 530\nwait 1\n";

	/// <summary>
	/// Collects every `[scene] name` line (Multiline lets ^ and $ match at each line) and returns
	/// the name from the last one; with no scene line at all, Last throws
	/// InvalidOperationException.
	/// </summary>
	static string LastScene(string output) { return Regex.Matches(output, "^\\[scene\\] (\\w+)$", RegexOptions.Multiline).Cast<Match>().Last().Groups[1].Value; }

	/// <summary>
	/// Reads the digits of the first label drawn at (440,-30…; with no such label the result is an
	/// empty string, which fails any Assert.Equal against a number.
	/// </summary>
	static string Bananas(string screen) { return Regex.Match(screen, "label \"(\\d+)\" \\(440,-30").Groups[1].Value; }

	/// <summary>
	/// A profile whose tutorial is done and Juky bought, so that Play opens the level menu, with
	/// the first achievement of level 1 done (the process's achievements go with every profile).
	/// </summary>
	static string TutoDone(System.Action<DataPlayer> more = null)
	{
		// Returns the data directory that WriteProfile filled, so it can be handed straight to
		// PlayerRun.Run.
		return InProcessGame.WriteProfile(p =>
		{
			// The achievement goes through AchievmentMgr.Instance rather than through p; the stats
			// test later finds it drawn as done at (392,445).
			LstAchievmentLvlBase level1 = AchievmentMgr.Instance.getLstAchievmentLvl1();
			level1.validAchievmentByID(level1.getIdByInd(0));
			p.tutoDone();
			p.setItemBougth(true, 0);
			// The caller's changes run last, so they can add to or override the ones above.
			if (more != null) more(p);
		});
	}

	[Fact]
	public void StoreBuysSelectsAndFallsShortOfBananas()
	{
		string dir = PlayerRun.NewDataDir();
		// First start: open the store, print the first item, step right and print the second, step
		// back and forth, then press the store button on the second item, which leads into
		// sceneLevel0.
		string output = PlayerRun.Run(PlayerRun.ToMenu + Store + "screen\n" + Right + "screen\n" + Left + Right + StoreButton, dir);
		string[] screens = PlayerRun.Screens(output);
		Assert.Contains("label \"Juky\"", screens[0]);
		Assert.Contains("label \"Laika\"", screens[1]);
		Assert.Contains("label \"20.000\"", screens[1]);
		Assert.Contains("[scene] sceneLevel0", output);
		// Loads the profile the Player wrote into this process before the static ChoixPlayer
		// values are compared.
		InProcessGame.Profile(dir);
		Assert.Equal(ChoixPlayer.JUKETTE_1, ChoixPlayer.PLAYER_1);

		// next start: Laika bought, the store browses every item, Juky costs more than is left
		output = PlayerRun.Run(PlayerRun.ToMenu + Store + StoreButton + "screen\nwait 5.5\nscreen\n" + Right + "screen\n"
			+ MoreCoins + Back + "screen\n" + Escape + "screen\n" + Store + Left + Left + Left + Left + Left + "screen\n" + StoreButton, dir);
		screens = PlayerRun.Screens(output);
		// 20000 at the start less the 20.000 just paid leaves 0; screens[0] is printed right after
		// the store button on the first item, which that count cannot pay for, hence the popup.
		Assert.Equal("0", Bananas(screens[0]));
		Assert.Contains("Sign_PopUp_NoBz", screens[0]);
		// After the 5.5 s wait the popup is gone from the next print.
		Assert.DoesNotContain("Sign_PopUp_NoBz", screens[1]);
		Assert.Contains("label \"Double Bananaz\"", screens[2]);
		Assert.Contains("[scene] sceneMenuBuyCoins", output);
		// screens[3] follows More Coins and Back, so Back returns to the store and not to the main
		// menu.
		Assert.StartsWith("sceneStore", screens[3]);
		// The \n keeps sceneMenuLevel and the other longer names from matching.
		Assert.StartsWith("sceneMenu\n", screens[4]);
		Assert.Contains("label \"Laika\"", screens[5]);
		Assert.Contains("label \"Select\"", screens[5]);
		// the tutorial that Select started on the first start saved itself done as it began
		Assert.Equal("sceneMenuLevel", LastScene(output));

		// once the tutorial is done, Select opens the level menu
		Assert.Contains("[scene] sceneMenuLevel", PlayerRun.Run(PlayerRun.ToMenu + Store + StoreButton, TutoDone()));
	}

	[Fact]
	public void LevelMenuBuysLevelsGivesTheFacebookBananasOnceAndPlays()
	{
		string dir = TutoDone();
		// LevelFacebook is clicked twice in a row to show its reward comes once; LevelStats then
		// Back leaves the level menu and returns to it before the buys.
		string output = PlayerRun.Run(PlayerRun.ToMenu + Play + "screen\n" + LevelFacebook + LevelFacebook + "screen\n" + LevelStats
			+ Back + Right + BuyLevel + "screen\n" + Right + BuyLevel + "screen\n" + Escape + "screen", dir);
		string[] screens = PlayerRun.Screens(output);
		Assert.Contains("texture \"Sign_Buy_Level_2\"", screens[0]);
		Assert.Contains("label \"20.000\"", screens[0]);
		Assert.Contains("label \"50.000\"", screens[0]);
		// Exactly one url line is logged even though LevelFacebook was clicked twice.
		Assert.Single(Regex.Matches(output, "\\[url\\] http://social.example/pages/example-page").Cast<Match>());
		// 20000 plus a single 1000 reward gives 21000; a second reward would show 22000.
		Assert.Equal("21000", Bananas(screens[1]));
		Assert.Contains("[scene] sceneMenuStat", output);
		Assert.Contains("texture \"Boutton_Level2\"", screens[2]);
		// Buying level 2 at 20.000 out of 21000 leaves 1000, too little for level 3 at 50.000, so
		// the next BuyLevel shows the popup in screens[3].
		Assert.Equal("1000", Bananas(screens[2]));
		Assert.Contains("texture \"Sign_PopUp_NoBz\"", screens[3]);
		Assert.StartsWith("sceneMenu\n", screens[4]);

		// next start: level 2 stays bought and shows its stats, level 3 still has its price; level 1 plays
		output = PlayerRun.Run(PlayerRun.ToMenu + Play + "screen\n" + Right + LevelStats + "screen\n" + Back + "click 480 400\nwait 1", dir);
		screens = PlayerRun.Screens(output);
		Assert.Contains("texture \"Boutton_Level2\"", screens[0]);
		Assert.Contains("texture \"Sign_Buy_Level_3\"", screens[0]);
		// The LevelFacebook button stays gone after the restart once its reward was taken.
		Assert.DoesNotContain("Boutton_Facebook", screens[0]);
		Assert.StartsWith("sceneMenuStat", screens[1]);
		// The stats reached one step right belong to level 2.
		Assert.Contains("label \"2\"", screens[1]);
		Assert.Equal("sceneLevel1", LastScene(output));

		// the tutorial is the level left of level 1
		Assert.Equal("sceneLevel0", LastScene(PlayerRun.Run(PlayerRun.ToMenu + Play + Left + "click 480 400\nwait 1", dir)));
	}

	[Fact]
	public void StatsShowTheLevelScrollByDraggingAndTheLeaderboardSignInIsRefused()
	{
		// Known best score and distance for level 1 give the stats screen numbers to look for.
		string dir = TutoDone(p => { p.setBestScoreLvl1(1234); p.setBestDistanceLvl1(567); });
		// Drags from y 500 to y 300, 200 GUI points up, then taps the leaderboard sign-in at
		// (100,393).
		string output = PlayerRun.Run(PlayerRun.ToMenu + Play + LevelStats + "screen\npress 600 500\nwait 0.1\npress 600 300\nwait 0.1\nrelease\nwait 0.2\nscreen\n"
			+ "click 100 393\nwait 0.5\n" + Back, dir);
		string[] screens = PlayerRun.Screens(output);
		Assert.Contains("texture \"Sign_Stats\"", screens[0]);
		foreach (string label in new[] { "1", "1234", "567", "01" })
			Assert.Contains("label \"" + label + "\"", screens[0]);
		// The done background is the achievement TutoDone validated; the one below it is still to
		// do.
		Assert.Contains("texture \"Background_Achievement_Done\" (392,445", screens[0]);
		Assert.Contains("texture \"Background_Achievement_ToDo\" (392,520", screens[0]);
		Assert.Contains("label \"Little Runner\" (432,449", screens[0]);
		// The drag moved this label from y 449 to y 249, the same 200 points the press moved.
		Assert.Contains("label \"Little Runner\" (432,249", screens[1]);
		// The refused login is only logged, and Back still reaches the level menu.
		Assert.Contains("[log] Login error: login refused", output);
		Assert.Equal("sceneMenuLevel", LastScene(output));
	}

	[Fact]
	public void OptionsSwitchMusicAndEffectsSetTheSensitivityAndAreKept()
	{
		string dir = PlayerRun.NewDataDir();
		// The sensitivity minus button; the plus button sits at 730 448.
		string minus = "click 230 448\n";
		// 480 192 switches the music, 480 320 the effects, and seven minus clicks follow.
		string output = PlayerRun.Run(PlayerRun.ToMenu + Options + "screen\nclick 480 192\nwait 0.5\nclick 480 320\nwait 0.5\n"
			+ string.Concat(Enumerable.Repeat(minus, 7)) + "wait 0.5\nscreen\n" + Back + Options + "click 730 448\nwait 0.5\n" + Escape + "screen", dir);
		string[] screens = PlayerRun.Screens(output);
		Assert.Contains("button \"Music: On\"", screens[0]);
		Assert.Contains("label \"Sensitivity: 100%\"", screens[0]);
		Assert.Contains("[sound] stop Menu_Musique", output);
		Assert.Contains("button \"Music: Off\"", screens[1]);
		Assert.Contains("button \"FX: Off\"", screens[1]);
		// One plus click raises 50% to 60% here and 100% to 110% in the last test, so a step is
		// ten points; seven steps down would reach 30%, and the expected 50% means the value stops
		// there.
		Assert.Contains("label \"Sensitivity: 50%\"", screens[1]);
		// From the first options print to the end of the run no click sound may be logged,
		// including the music button pressed before effects went off.
		Assert.DoesNotContain("FX_ButtonClic", output.Substring(output.IndexOf("[screen] sceneOption")));
		Assert.StartsWith("sceneMenu\n", screens[2]);

		// A new start on the same folder shows both switches still off and the 60% left by the one
		// plus click.
		output = PlayerRun.Run(PlayerRun.ToMenu + Options + "screen", dir);
		Assert.Contains("button \"Music: Off\"", output);
		Assert.Contains("button \"FX: Off\"", output);
		Assert.Contains("label \"Sensitivity: 60%\"", output);
	}

	[Fact]
	public void BuyCoinsGetsAFailedPurchaseAndGoesBackWhereItCameFrom()
	{
		// 480 105 asks for the bz20k product and 480 525 for unlocklevels; with no payment both
		// fail.
		string output = PlayerRun.Run(PlayerRun.ToMenu + Store + MoreCoins + "screen\nclick 480 105\nwait 1\nclick 480 525\nwait 1\nscreen\n" + Back);
		string[] screens = PlayerRun.Screens(output);
		Assert.Contains("texture \"Boutton_Buy_20000\"", screens[0]);
		Assert.Contains("[log] purchaseFailedEvent: purchase of bz20k not completed: no payment", output);
		Assert.Contains("[log] purchaseFailedEvent: purchase of unlocklevels not completed: no payment", output);
		// The failed purchases leave a new profile's 20000 unchanged.
		Assert.Equal("20000", Bananas(screens[1]));
		// Back from the coin screen returns to the store it was opened from.
		Assert.Equal("sceneStore", LastScene(output));

		// Opened from the level menu instead, Escape returns there.
		output = PlayerRun.Run(PlayerRun.ToMenu + Play + Right + MoreCoins + Escape, TutoDone());
		Assert.Contains("[scene] sceneMenuBuyCoins\n", output);
		Assert.Equal("sceneMenuLevel", LastScene(output));
	}

	[Fact]
	public void AnAdIsAskedForOnTheFirstMenuVisitAndEveryThirdButNeverAfterARealMoneyPurchase()
	{
		// One visit opens the store and goes back, which brings the main menu again.
		string visit = Store + Back;
		string output = PlayerRun.Run(PlayerRun.ToMenu + visit + visit + visit + Store + "screen\n" + Store + "screen\n" + Back);
		// Splitting on the main-menu scene line (the \n leaves out sceneMenuLevel and the like)
		// gives one piece per arrival at the menu; Skip(1) drops what came before the first.
		string[] visits = Regex.Split(output, "\\[scene\\] sceneMenu\n").Skip(1).ToArray();
		// Five arrivals: the start, three returns and the final Back; the first and the fourth ask
		// for an ad, so after the first, every third does.
		Assert.Equal(new[] { true, false, false, true, false }, visits.Select(v => v.Contains("[ad] ChartBoost interstitial asked for")).ToArray());
		// the first tap after an ad only closes it: the second one presses Store
		string[] screens = PlayerRun.Screens(output);
		Assert.StartsWith("sceneMenu", screens[0]);
		Assert.StartsWith("sceneStore", screens[1]);

		// A profile flagged as having paid real money logs no ad line, not even on the first
		// arrival.
		output = PlayerRun.Run(PlayerRun.ToMenu + visit + visit + visit, InProcessGame.WriteProfile(p => p.setHasBoughtRealMoney()));
		Assert.DoesNotContain("[ad]", output);
	}

	[Fact]
	public void WhatTheMenusChangeIsInTheDataFolderAndTheNextStartShowsIt()
	{
		string dir = TutoDone();
		// First start: buy the item right of the first in the store, then in options switch
		// effects off, raise sensitivity once, and go back.
		PlayerRun.Run(PlayerRun.ToMenu + Store + Right + StoreButton + Back + Options + "click 480 320\nwait 0.5\nclick 730 448\nwait 0.5\n" + Back, dir);
		// The profile is saved as profil.xml in the folder given with --data.
		Assert.True(File.Exists(Path.Combine(dir, "profil.xml")));

		string[] screens = PlayerRun.Screens(PlayerRun.Run(PlayerRun.ToMenu + "screen\n" + Store + Right + "screen\n" + Back + Options + "screen", dir));
		// 19000 is the 20000 a profile starts with, less what the purchase of the first run
		// charged.
		Assert.Equal("19000", Bananas(screens[0]));
		Assert.Contains("label \"Double Bananaz\"", screens[1]);
		Assert.Contains("label \"Bought\"", screens[1]);
		Assert.Contains("button \"FX: Off\"", screens[2]);
		// 100% raised by one ten-point step.
		Assert.Contains("label \"Sensitivity: 110%\"", screens[2]);
	}
}

/// <summary>The rules the menus rest on, run in the test process.</summary>
[Collection(InProcessGame.Collection)]
public class MenuRuleTests
{
	[Fact]
	public void EachStoreItemChargesThePriceItShowsAndBoughtItemsComeBackFromTheProfile()
	{
		InProcessGame.Boot();
		// The item is marked bought on the running DataPlayer before the ItemMgr is made, so the
		// check below shows a new ItemMgr takes its bought flags from the profile.
		DataPlayer.Instance.setItemBougth(true, 11);
		var items = new ItemMgr();
		for (int i = 0; i < items.getCountItem(); i++)
			Assert.Equal(items.getItem(i).getPrice().Replace(".", ""), items.getItem(i).getPriceInt().ToString());
		Assert.True(items.getItem(11).getIsBought());
		Assert.False(items.getItem(0).getIsBought());
	}

	[Fact]
	public void TheProfileIsWrittenAndReadBackAndABrokenOneFallsBackToTheLastSave()
	{
		string dir = InProcessGame.WriteProfile(p =>
		{
			p.setItemBougth(true, 11);
			p.setLevel2Unlocked();
			p.decrBanane(1500);
			// Called twice to show the reward is counted once.
			p.setTrueFBClicked();
			p.setTrueFBClicked();
			p.tutoDone();
			p.setBestScoreLvl1(1234);
		});
		DataPlayer read = InProcessGame.Profile(dir);
		// Start 20000, less 1500 spent, plus one 1000 reward: 19500.
		Assert.Equal(20000 - 1500 + 1000, read.getNbBanane());
		Assert.True(read.itemIsBought(11));
		Assert.False(read.itemIsBought(0));
		Assert.True(read.getLevel2IsUnlocked());
		Assert.False(read.getLevel3IsUnlocked());
		Assert.True(read.fbClicked());
		Assert.True(read.getTutoIsDone());
		Assert.Equal(1234, read.getBestScoreLvl1());
		// A purchase made with bananas does not set this flag; the completed store purchases of
		// the last test do.
		Assert.False(read.hasBoughtSomething());

		// A broken profil.xml is read as the previous save: the score and the click flag survive
		// it.
		File.WriteAllText(Path.Combine(dir, "profil.xml"), "broken");
		read = InProcessGame.Profile(dir);
		Assert.Equal(1234, read.getBestScoreLvl1());
		Assert.True(read.fbClicked());

		// a save that fails (a folder stands where profil.xml goes) does not stop the saves after it
		string file = Path.Combine(dir, "profil.xml");
		File.Delete(file);
		// A directory at the file's path makes the save inside incrBanane throw.
		Directory.CreateDirectory(file);
		// InDataDir runs the call with the test folder as the data directory, so the save targets
		// it.
		InProcessGame.InDataDir(dir, () => Assert.ThrowsAny<System.Exception>(() => read.incrBanane(1)));
		Directory.Delete(file);
		InProcessGame.InDataDir(dir, () => read.incrBanane(1));
		// Plus 2: the banana added by the failing call stayed in memory and reached disk with the
		// next save.
		Assert.Equal(20000 - 1500 + 1000 + 2, InProcessGame.Profile(dir).getNbBanane());
	}

	[Fact]
	public void AConsumedPurchaseAddsItsBananasOrUnlocksTheLevelsAndIsSaved()
	{
		string dir = InProcessGame.Boot();
		Application.LoadLevel("sceneMenuBuyCoins");
		// Three frames let the loaded coin scene run before any purchase event is raised.
		InProcessGame.Frames(3);
		int bananas = DataPlayer.Instance.getNbBanane();

		GoogleIAB.purchaseProduct("bz20k");
		// Asking for a product changes nothing until the purchase completes.
		Assert.Equal(bananas, DataPlayer.Instance.getNbBanane());

		GoogleIAB.TestCompletePurchase("bz20k");
		GoogleIAB.TestCompletePurchase("unlocklevels");
		// bz20k adds 20000; unlocklevels adds no bananas but unlocks levels 2 and 3.
		Assert.Equal(bananas + 20000, DataPlayer.Instance.getNbBanane());
		// Read back from disk, so the purchases were saved as well.
		DataPlayer saved = InProcessGame.Profile(dir);
		Assert.Equal(bananas + 20000, saved.getNbBanane());
		Assert.True(saved.getLevel2IsUnlocked() && saved.getLevel3IsUnlocked());
		Assert.True(saved.hasBoughtSomething());
	}
}
