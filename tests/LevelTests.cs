using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Profiles written and read back by the game's own DataPlayer code, each in an application domain
/// of its own, so that the game's singletons of this test process (achievements done, bananas)
/// neither go into them nor change.
/// </summary>
public static class Profiles
{
	/// <summary>A new data folder whose profile owns one item and, if tutorialDone, has done the tutorial and unlocked levels 2 and 3.</summary>
	public static string NewDataDir(bool tutorialDone)
	{
		string dir = PlayerRun.NewDataDir();
		InDomain(game => game.Write(dir, tutorialDone));
		return dir;
	}

	/// <summary>What the saved profile in dataDir holds, as the game reads it on its next start.</summary>
	public static string Read(string dataDir)
	{
		string read = null;
		InDomain(game => read = game.Read(dataDir));
		return read;
	}

	static void InDomain(Action<Game> action)
	{
		AppDomain domain = AppDomain.CreateDomain("profile", null, AppDomain.CurrentDomain.SetupInformation);
		try { action((Game)domain.CreateInstanceAndUnwrap(typeof(Game).Assembly.FullName, typeof(Game).FullName)); }
		finally { AppDomain.Unload(domain); }
	}

	public class Game : MarshalByRefObject
	{
		static DataPlayer Boot(string dataDir)
		{
			Application.persistentDataPath = dataDir;
			Engine.output = line => { };
			Engine.BuildScene("boot", Scenes.Boot);
			return DataPlayer.Instance;
		}

		public void Write(string dataDir, bool tutorialDone)
		{
			DataPlayer data = Boot(dataDir);
			data.setItemBougth(true, ItemMgr.BANANE_1_B);
			if (tutorialDone) { data.tutoDone(); data.setLevel2Unlocked(); data.setLevel3Unlocked(); }
			data.incrBanane(0);
		}

		public string Read(string dataDir)
		{
			DataPlayer data = Boot(dataDir);
			LstAchievmentLvlBase level1 = AchievmentMgr.Instance.getLstAchievmentLvl1();
			string done = string.Join(",", Enumerable.Range(0, level1.getNbAchievment()).Where(level1.getIsDone).Select(level1.getTitleAch));
			return "bananaz=" + data.getNbBanane() + " best1=" + data.getBestScoreLvl1() + " tuto=" + data.getTutoIsDone() + " done=" + done;
		}
	}
}

public class LevelTests
{
	// Play on the main menu: with a profile that has not done the tutorial, the tutorial; once it is
	// done, the level menu, where the middle button plays the level shown (level 1, then 2 and 3 to
	// the right). The commands after ToLevel1 start as level 1 starts (0.37 s after the click).
	const string ToTutorial = PlayerRun.ToMenu + "click 800 580\n";
	const string ToLevelMenu = ToTutorial + "wait 1\n", Right = "click 800 180\nwait 1.2\n", PlayShown = "click 480 400\n";
	const string ToLevel1 = ToLevelMenu + PlayShown + "wait 0.367\n";

	static string Run(string commands, string dataDir = null, string lang = null)
	{
		return PlayerRun.Run(commands, dataDir ?? Profiles.NewDataDir(true), "", lang);
	}

	/// <summary>The value of the HUD text at the given position (distance x,147; score x,20; bananas 9,77; lives 11,566).
	/// The HUD refreshes one frame in eleven from values set at different times, so the score may lag
	/// the distance shown by a few metres.</summary>
	static int Hud(string screen, string at)
	{
		Match m = Regex.Match(screen, "uitext \"(\\d+)\" \\(" + at + " ");
		Assert.True(m.Success, "no HUD text at " + at + " in:\n" + screen);
		return int.Parse(m.Groups[1].Value);
	}
	static int Distance(string s) { return Hud(s, "\\d+,147"); }
	static int Score(string s) { return Hud(s, "\\d+,20"); }
	static int Bananas(string s) { return Hud(s, "9,77"); }
	static int Lives(string s) { return Hud(s, "11,566"); }

	[Fact]
	public void LevelRunsWithItsHudZonesSpeedStepAnd2DZones()
	{
		// on a phone whose language writes decimals with a comma
		string output = Run(ToLevel1 + "wait 1\nscreen\nwait 1\nscreen\nwait 50", lang: "fr_FR.UTF-8");
		string[] screens = PlayerRun.Screens(output);
		Assert.Contains("[scene] sceneLevel1", output);
		foreach (string hud in new[] { "uitext \"Distance\"", "uitext \"Score\"", "sprite \"HUD_Life.png\"", "sprite \"HUD_Banane.png\"", "sprite \"Boutton_Pause.png\"" })
			Assert.Contains(hud, screens[0]);
		Assert.InRange(Distance(screens[1]) - Distance(screens[0]), 7, 9); // 8 m/s
		Assert.True(Score(screens[1]) > Score(screens[0]) && Bananas(screens[0]) > 0 && Lives(screens[0]) == 1);
		// zones 48-50 lead into 2D (its sound, the super enemy) and 51 back to 3D; the second 51 steps the speed up
		string level = output.Substring(output.IndexOf("[scene] sceneLevel1"));
		Assert.Matches("Fx_SuperEnemy[\\s\\S]*FX_Transition3D-2D[\\s\\S]*FX_Transition2D-3D[\\s\\S]*FX_SpeedingUp", level);
		Assert.DoesNotContain("Exception", output);

		// levels 2 and 3, to the right in the level menu, run the same way to their end screen
		for (int n = 2; n <= 3; n++)
		{
			string run = Run(ToLevelMenu + string.Concat(Enumerable.Repeat(Right, n - 1)) + PlayShown + "wait 2\nscreen\ntilt 1\nwait 40\nscreen");
			string[] s = PlayerRun.Screens(run);
			Assert.Contains("[scene] sceneLevel" + n, run);
			Assert.Contains("[sound] play Level_" + n + "_Musique (loop)", run);
			Assert.Contains("sprite \"HUD_Life.png\"", s[0]);
			Assert.Contains("Sign_EndLevel", s[1]);
			Assert.DoesNotContain("Exception", run);
		}
	}

	[Fact]
	public void ControlsJumpHigherWhenHeldAttackAndMoveOnBothTouchAndKeys()
	{
		// a tap on the right half jumps under the high bananas; held, the jump reaches them
		string tap = Run(ToLevel1 + "wait 0.92\npress 800 300\nwait 0.05\nrelease\nwait 1\nscreen");
		string held = Run(ToLevel1 + "wait 0.92\npress 800 300\nwait 0.4\nrelease\nwait 1\nscreen");
		Assert.Contains("[sound] play FX_Jump_1", tap.Substring(tap.IndexOf("sceneLevel1")));
		Assert.Equal(3, Bananas(PlayerRun.Screens(held)[0]) - Bananas(PlayerRun.Screens(tap)[0]));

		// tilt left takes the star lane; with the star a second touch in the air is a double jump
		// (the code plays FX_Jump_2 for the first of the two and FX_Jump_1 for the second)
		string twoTouches = "wait 0.6\npress 800 300\nwait 0.05\nrelease\nwait 0.1\npress 800 300\nwait 0.05\nrelease\nwait 0.5";
		string star = Run(ToLevel1 + "tilt -1\nwait 0.34\ntilt 0\n" + twoTouches);
		Assert.Matches("FX_Star[\\s\\S]*FX_Jump_2[\\s\\S]*FX_Jump_1", star);
		string noStar = Run(ToLevel1 + "wait 0.34\n" + twoTouches);
		Assert.Single(Regex.Matches(noStar.Substring(noStar.IndexOf("sceneLevel1")), "FX_Jump_"));

		// a touch on the left half attacks; on a keyboard, B attacks and Space jumps
		Assert.Contains("[sound] play FX_Attack_Juky", Run(ToLevel1 + "wait 1\nclick 200 300\nwait 0.2"));
		string keys = Run(ToLevel1 + "wait 1\nkey B\nwait 1.2\nkey Space\nwait 0.5");
		Assert.Matches("FX_Attack_Juky[\\s\\S]*FX_Jump_1", keys.Substring(keys.IndexOf("sceneLevel1")));
	}

	[Fact]
	public void PickupsCountScoreAndShowTheirIconForTheirTime()
	{
		// the left lane of the first zone: star, magnet, hang-glider; bananas on the way
		string output = Run(ToLevel1 + "wait 0.1\ntilt -1\nwait 0.34\ntilt 0\nwait 0.8\nscreen\nwait 2.8\nscreen\nwait 1.2\nscreen\nwait 5\nscreen");
		string[] s = PlayerRun.Screens(output);
		Assert.Matches("FX_Star[\\s\\S]*FX_Magnet[\\s\\S]*FX_Deltaplane", output);
		// the star (first of the three, so its icon shows) lasts 4 s: there 3.4 s after, gone 4.6 s after
		Assert.Contains("sprite \"HUD_Star.png\"", s[0]);
		Assert.Contains("sprite \"HUD_Star.png\"", s[1]);
		Assert.DoesNotContain("HUD_Star.png", s[2]);
		Assert.DoesNotContain("HUD_Deltaplane.png", s[3]);
		Assert.True(Bananas(s[3]) > Bananas(s[0]), "the magnet draws bananas in");
		// the middle lane: bananas A, B (bought: 2), C (not bought: counts as A) and a super banana (5)
		string middle = PlayerRun.Screens(Run(ToLevel1 + "wait 1\nscreen"))[0];
		Assert.Equal(3 + 2 + 1 + 5, Bananas(middle));
		Assert.InRange(Score(middle) - Distance(middle) * 10 - Bananas(middle), -30, 0);
		// the right lane starts with a spring
		Assert.Contains("[sound] play FX_Ressort_AB", Run(ToLevel1 + "tilt 1\nwait 0.34\ntilt 0\nwait 0.5"));
	}

	[Fact]
	public void EnemiesAreStompedOrAttackedElseTheyCostALife()
	{
		string way = ToLevel1 + "wait 0.6\ntilt 1\nwait 0.34\ntilt 0\n";
		string side = PlayerRun.Screens(Run(way + "wait 1.5\nscreen"))[0];
		string stomp = Run(way + "wait 0.36\npress 800 300\nwait 0.05\nrelease\nwait 0.8\nscreen");
		string attack = Run(way + "wait 0.5\nclick 200 300\nwait 1\nscreen");
		Assert.Equal(0, Lives(side));
		Assert.Contains("HUD_Deltaplane.png", side);
		foreach (string output in new[] { stomp, attack })
		{
			string screen = PlayerRun.Screens(output)[0];
			Assert.Contains("[sound] play FX_Explosion", output);
			Assert.Equal(1, Lives(screen));
			Assert.InRange(Score(screen) - Distance(screen) * 10 - Bananas(screen) - BonusItem.enemy_1_A, -30, 0);
		}
	}

	/// <summary>Distance, bananas, bonus, score, best score and the profile's bananas shown on an end screen.</summary>
	static int[] EndScreen(string screen)
	{
		Match m = Regex.Match(screen, "label \"Distance:(\\d+)\"[\\s\\S]*label \"Bananaz:(\\d+)\"[\\s\\S]*label \"0\"[\\s\\S]*label \"Bonus:(\\d+)\"[\\s\\S]*"
			+ "label \"(\\d+)\" \\(\\d+,41 [\\s\\S]*label \"(\\d+)\" \\(\\d+,35 [\\s\\S]*Sign_BananazContainer[\\s\\S]*label \"(\\d+)\"");
		Assert.True(m.Success, "not an end screen:\n" + screen);
		return Enumerable.Range(1, 6).Select(i => int.Parse(m.Groups[i].Value)).ToArray();
	}

	[Fact]
	public void GameOverShowsTheEndScreenSavesAndItsButtonsWork()
	{
		string dir = Profiles.NewDataDir(true);
		string end = ToLevel1 + "wait 0.6\ntilt 1\nwait 25\n";
		string output = Run(end + "screen\nclick 145 580\nwait 0.5\nclick 115 445\nwait 0.5\nclick 800 580\nwait 1\ntilt 0\nwait 20\ntilt 1\nwait 25\nscreen\nclick 850 425\nwait 1", dir);
		string[] s = PlayerRun.Screens(output);
		foreach (string item in new[] { "Sign_EndLevel", "Boutton_Play", "Boutton_Menu_EndLevel", "Boutton_Store", "Boutton_Twitter", "Boutton_Leaderboard", "Sign_BananazContainer" })
			Assert.Contains(item, s[0]);
		// score = bananas x (1 + achievements done: none, XP 0) + 10 per metre + bonus; the best is this score; the bananas go to the profile
		int[] first = EndScreen(s[0]), second = EndScreen(s[1]);
		Assert.Equal(first[1] + 10 * first[0] + first[2], first[3]);
		Assert.Equal(first[3], first[4]);
		Assert.Equal(20000 + first[1], first[5]);
		Assert.Matches("loginDidFailEvent. error: login refused[\\s\\S]*Login error: login refused[\\s\\S]*\\[scene\\] sceneLoadingMenu\\s+\\[scene\\] sceneLevel1", output);
		// the second end screen keeps the better score as the best; Tapjoy is asked and shows nothing
		Assert.Equal(Math.Max(first[3], second[3]), second[4]);
		Assert.Equal(20000 + first[1] + second[1], second[5]);
		Assert.Contains("[ad] Tapjoy full screen ad asked for", output);
		Assert.Contains("[scene] sceneMenu", output.Substring(output.LastIndexOf("sceneLevel1")));
		Assert.Contains("bananaz=" + second[5] + " best1=" + second[4] + " ", Profiles.Read(dir));
		Assert.Contains("[scene] sceneStore", Run(end + "click 800 325\nwait 0.5"));
	}

	[Fact]
	public void PauseStopsTheLevelAndItsMenuResumesRestartsOrLeaves()
	{
		string output = Run(ToLevel1 + "wait 1\nkey Escape\nwait 1\nscreen\nwait 1\nscreen\nclick 480 550\nwait 1\nscreen\nclick 40 40\nwait 0.5\nscreen\nclick 480 330\nwait 1");
		string[] s = PlayerRun.Screens(output);
		foreach (string item in new[] { "Sign_Pause", "Boutton_Resume", "Boutton_Restart", "Boutton_Menu" })
			Assert.Contains(item, s[0]);
		Assert.Equal(Distance(s[0]), Distance(s[1]));
		Assert.True(Distance(s[2]) > Distance(s[1]));
		Assert.DoesNotContain("Sign_Pause", s[2]);
		Assert.Contains("Sign_Pause", s[3]);
		Assert.Matches("\\[scene\\] sceneLoadingMenu\\s+\\[scene\\] sceneLevel1", output);
		Assert.Contains("[scene] sceneMenu", Run(ToLevel1 + "wait 1\nkey Escape\nwait 0.5\nclick 480 200\nwait 0.5").Substring(200));

		// a pause taken in a jump: the run sound comes back on landing, not on resuming
		s = Run(ToLevel1 + "wait 1\npress 700 300\nwait 0.1\nrelease\nkey Escape\nwait 0.5\nscreen\nclick 480 550\nwait 0.1\nscreen\nwait 1.5\nscreen").Split(new[] { "[screen]" }, StringSplitOptions.None);
		Assert.DoesNotContain("play FX_Run_Loop", s[1]);
		Assert.Contains("play FX_Run_Loop", s[2]);
	}

	[Fact]
	public void AchievementIsShownInTheLevelSavedAndDoneInTheStats()
	{
		string dir = Profiles.NewDataDir(true);
		string output = Run(ToLevel1 + "wait 40\nscreen\ntilt 1\nwait 30\nclick 850 425\nwait 1\nclick 800 580\nwait 1\nclick 520 530\nwait 1\nscreen", dir);
		string[] s = PlayerRun.Screens(output);
		Assert.Contains("[log] Bananaz Only True", output);
		Assert.Contains("Bananaz Only", Profiles.Read(dir));
		Assert.StartsWith("sceneMenuStat", s[1]);
		Assert.Matches("texture \"Background_Achievement_Done\" \\([^)]*\\)\\s+label \"Bananaz Only\"", s[1]);
	}

	[Fact]
	public void TutorialShowsItsPicturesReplaysAZoneOnDeathAndGoesOnToLevel1()
	{
		string dir = Profiles.NewDataDir(false);
		string output = Run(ToTutorial + string.Concat(Enumerable.Repeat("wait 1\nscreen\n", 85)), dir);
		// each second: the picture on the screen ("-" for none), and whether the monkey died in the second after it
		var seconds = output.Split(new[] { "[screen] " }, StringSplitOptions.None).Skip(1)
			.Select(s => Tuple.Create(Regex.Match(s.Substring(0, s.IndexOf("[end screen]")), "Tuto_(\\d)|$").Groups[1].Value, s.Contains("FX_WelcomeBack")))
			.Select(t => Tuple.Create(t.Item1 == "" ? "-" : t.Item1, t.Item2)).ToArray();
		string shown = string.Concat(seconds.Select(t => t.Item1).Where((p, i) => i == 0 || p != seconds[i - 1].Item1));
		// a lesson's picture shows before its lesson until the lesson begins, never replaced by the next one
		Assert.StartsWith("1-2-3-4-5-", shown);
		// the lesson of the first death is the one whose picture was shown last, and it comes again after lesson 5
		int death = Array.FindIndex(seconds, t => t.Item2);
		string died = seconds.Take(death + 1).Last(t => t.Item1 != "-").Item1;
		Assert.Equal(died, shown.Substring(10, 1));
		string tutorial = output.Substring(0, output.IndexOf("[scene] sceneLevel1"));
		Assert.DoesNotContain("[sound] play FX_Loose", tutorial);
		Assert.Contains("tuto=True", Profiles.Read(dir));
	}

	[Fact]
	public void TheFifthEndScreenShowsThePadPromoThatATapOnlyCloses()
	{
		string output = Run(ToLevel1 + "wait 0.6\ntilt 1\nwait 25\n" + string.Concat(Enumerable.Repeat("click 800 580\nwait 25\n", 4)) + "screen\nclick 800 580\nwait 1\nscreen");
		string[] s = PlayerRun.Screens(output);
		Assert.Contains("texture \"Advertisement_DornezaPad\"", s[0]);
		Assert.Contains("Sign_EndLevel", s[1]);
		Assert.Equal(5, Regex.Matches(output, "\\[scene\\] sceneLevel1").Count);
	}
}

[Collection(InProcessGame.Collection)]
public class LevelRulesTests
{
	static readonly object gate = new object();

	[Fact]
	public void ZonesComeInSpeedStepsEachOpenedByZone51AndSwitchTo2DThroughATransition()
	{
		lock (gate)
		{
			UnityEngine.Random.seed = 3;
			var zones = new zoneLevels();
			zones.setCurrentLevel(1);
			var seen = new System.Collections.Generic.List<Tuple<int, float>>();
			for (int i = 0; i < 120; i++) { float speed; int zone = zones.getZone(out speed); seen.Add(Tuple.Create(zone, speed)); }
			Assert.Equal(Tuple.Create(51, 8f), seen[0]);
			float[] speeds = seen.Select(z => z.Item2).Distinct().ToArray();
			Assert.Equal(new[] { 8f, 10f, 12f }, speeds);
			// each new speed starts on zone 51
			for (int i = 1; i < seen.Count; i++)
				if (seen[i].Item2 != seen[i - 1].Item2) Assert.Equal(51, seen[i].Item1);
			// a 2D zone (52-66) follows a 3D-to-2D transition (48-50) or another 2D zone; 3D follows 51 after 2D
			for (int i = 1; i < seen.Count; i++)
			{
				int zone = seen[i].Item1, before = seen[i - 1].Item1;
				if (zone >= 52) Assert.True(before >= 48 && before != 51, before + " before " + zone);
				if (zone <= 21 && before >= 48) Assert.Equal(51, before);
			}
			// the first segments draw each of their zones once; the endless phase leaves out level 1's exceptions
			int endless = seen.FindIndex(z => z.Item2 == 12f) + 7 + 3 + 5;
			Assert.DoesNotContain(seen.Skip(endless), z => z.Item1 == 54 || z.Item1 == 59);
			Assert.Equal(21, seen.Where(z => z.Item1 <= 21).Select(z => z.Item1).Distinct().Count());
		}
	}

	[Fact]
	public void ScoreIsBananasPlusTenPerMetrePlusBonusAndFreezesAtTheEnd()
	{
		InProcessGame.Boot();
		lock (gate)
		{
			ScorePlayer1 score = ScorePlayer1.InstanceP1;
			score.reset();
			score.setNbBanane(7);
			Assert.Equal(7, score.getScore());
			score.setDistance(10);
			Assert.Equal(107, score.getScore());
			score.setBonus(BonusItem.enemy_1_B + BonusItem.item_3_A);
			Assert.Equal(327, score.getScore());
			int done = AchievmentMgr.Instance.getLstAchievmentLvl1().nAchievmentDone();
			InProcessGame.InDataDir(PlayerRun.NewDataDir(), () => score.endLevel(1));
			Assert.Equal(7 * (1 + done) + 100 + 220, score.getScore());
			score.setDistance(50);
			Assert.Equal(10, score.getDistance());
		}
	}

	[Fact]
	public void OnePlayerHasOneLifeTwoPlayersFiveAndItemsShowInPickOrder()
	{
		lock (gate)
		{
			LifeMgr.initLife1Joueur();
			Assert.Equal(1, LifeMgr.getNbLife());
			LifeMgr.decrLife();
			Assert.Equal(0, LifeMgr.getNbLife());
			LifeMgr.initLife2Joueur();
			Assert.Equal(5, LifeMgr.getNbLife());

			ItemsCurrent items = ItemsCurrent.Instance;
			items.reset();
			Assert.Equal(-1, items.getFirstItemJ1());
			items.addItemJ1(ItemsCurrent.STAR);
			items.addItemJ1(ItemsCurrent.MAGNET);
			Assert.Equal(ItemsCurrent.STAR, items.getFirstItemJ1());
			items.removeItem(ItemsCurrent.STAR);
			Assert.Equal(ItemsCurrent.MAGNET, items.getFirstItemJ1());
			items.reset();
		}
	}

	static DataLevel NewLevel()
	{
		var go = GameObject.Find("GameObjectLevel") ?? new GameObject("GameObjectLevel");
		if (go.GetComponent<DataLevel>() != null) UnityEngine.Object.DestroyImmediate(go.GetComponent<DataLevel>());
		return go.AddComponent<DataLevel>();
	}

	[Fact]
	public void LevelFilesHoldEveryZoneTheCodeAsksFor()
	{
		InProcessGame.Boot();
		lock (gate)
		{
			var labels = Enumerable.Range(1, 21).Concat(Enumerable.Range(48, 19)).Select(i => i.ToString()).ToArray();
			for (int level = 0; level <= 3; level++)
			{
				DataLevel data = NewLevel();
				new LevelReader("Level" + level).readLevel();
				foreach (string label in level == 0 ? new[] { "1", "2", "3", "4", "5", "6" } : labels)
				{
					DataZone zone = data.getZoneMgr().getZoneByLabel(label);
					Assert.Equal(level == 0 && label != "6" ? 44 : 20, zone.getProfondeurZ()); // a lesson runs past the look-ahead: its picture is not replaced before it
					Assert.Equal(level == 0 || int.Parse(label) <= 21 || label == "51", zone.getIs3D());
				}
				Assert.Equal(3, data.getZoneMgr().getNbCaseWMax());
			}
		}
	}

	[Fact]
	public void LevelReaderSkipsZoneCommentsReadsOnlyTrueAsTrueAndFailsOnAMissingFileOrAnObjectComment()
	{
		InProcessGame.Boot();
		lock (gate)
		{
			string root = PlayerRun.NewDataDir();
			Directory.CreateDirectory(Path.Combine(root, "Level"));
			File.WriteAllText(Path.Combine(root, "Level", "Rules.xml"),
				"<level><!-- a comment --><zone name='a' gridW='2' gridH='1' gridZ='5' is3D='true'>" +
				"<obj path='Models/Objects/Items/Item_1_C_Banane_WM' is_anim='False'><position x='1.5' y='2' z='3'/></obj></zone>" +
				"<zone name='b' gridW='4' gridH='1' gridZ='1' is3D='True'/></level>");
			File.WriteAllText(Path.Combine(root, "Level", "Broken.xml"), "<level><zone name='a' gridW='2' gridH='1' gridZ='5' is3D='True'><!-- no --></zone></level>");
			string old = Resources.root;
			Resources.root = root;
			try
			{
				DataLevel data = NewLevel();
				new LevelReader("Rules").readLevel();
				DataZone a = data.getZoneMgr().getZoneByLabel("a"), b = data.getZoneMgr().getZoneByLabel("b");
				Assert.Equal(10, a.getProfondeurZ());
				Assert.False(a.getIs3D());
				Assert.True(b.getIs3D());
				Assert.Equal(4, data.getZoneMgr().getNbCaseWMax());
				Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => data.getZoneMgr().getZoneByLabel("c"));
				NewLevel();
				Assert.Throws<NullReferenceException>(() => new LevelReader("Missing").readLevel());
				NewLevel();
				Assert.Throws<NullReferenceException>(() => new LevelReader("Broken").readLevel());
			}
			finally { Resources.root = old; }
		}
	}
}
