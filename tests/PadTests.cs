/*
 * Tests the phone-as-pad mode: the Player plays the phone and PadHost the PC, each a separate mono
 * process talking over the game's fixed TCP and UDP ports. A test feeds each process lines on
 * standard input through Run and waits on its merged output, using Mark so a wait looks only at
 * what follows a given point. Pc types a line into PadHost and waits until PadHost reports it
 * sent. The last two tests load the message handlers into the test process and check how they
 * parse scene names, options, server addresses and pad datagrams. One test builds a second host
 * with network namespaces and skips where that fails.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// The game's pad ports are fixed (TCP 56000, UDP 56001, 46001, 57002): these tests run one at a time.
[CollectionDefinition("pad ports", DisableParallelization = true)]
public class PadPorts { }

/// <summary>
/// This collection puts every pad test under the DisableParallelization definition above, so two
/// tests never bind the same ports at once.
/// </summary>
[Collection("pad ports")]
public class PadTests
{
	/// <summary>Menu, Pad, Connect, then the wait until discovery times out and the address field shows.</summary>
	const string ToAddressField = PlayerRun.ToMenu + "click 800 165\nwait 1\nclick 480 580\nwait 3\n";
	/// <summary>Then the address typed and OK: the join itself brings the phone to the menu.</summary>
	const string Join = ToAddressField + "type 127.0.0.1\nwait 0.1\nclick 480 530\nwait 1\n";

	/// <summary>A program run as its own process (optionally in a network namespace), fed and read as the test goes.</summary>
	sealed class Run : IDisposable
	{
		/// <summary>
		/// Started in the constructor and ended in Dispose.
		/// </summary>
		readonly Process process;
		/// <summary>
		/// Standard output and standard error both append here from event threads, so every read
		/// and write takes its lock.
		/// </summary>
		readonly StringBuilder output = new StringBuilder();

		Run(string exe, string args, string netns, string lang = null)
		{
			string mono = "mono \"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe) + "\" " + args;
			// Without a namespace, splitting at the first space gives mono and its arguments; with
			// one, the whole mono command becomes the argument list of ip netns exec.
			string[] cmd = netns == null ? mono.Split(new[] { ' ' }, 2) : new[] { "ip", "netns exec " + netns + " " + mono };
			process = new Process { StartInfo = new ProcessStartInfo(cmd[0], cmd[1])
			{
				RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
			} };
			// LANG sets the locale the Player sees, which the French pad-screen run relies on.
			if (lang != null) process.StartInfo.EnvironmentVariables["LANG"] = lang;
			// A null Data marks the end of a stream and is skipped.
			DataReceivedEventHandler add = (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
			process.OutputDataReceived += add;
			process.ErrorDataReceived += add;
			process.Start();
			// Asynchronous reading can only begin after Start.
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
		}

		/// <summary>
		/// Broadcasts on loopback by default so discovery stays on this machine; unlike
		/// PlayerRun.Run it passes no --fast.
		/// </summary>
		public static Run Phone(string data, string args = "--broadcast 127.0.0.1", string netns = null, string lang = null)
		{
			return new Run("Player.exe", "--seed 1 --data \"" + data + "\" " + args, netns, lang);
		}

		public static Run PadHost(string args = "", string netns = null)
		{
			var host = new Run("PadHost.exe", args, netns);
			// Returns only once PadHost says it listens, so a phone started right after cannot
			// connect before the server is up.
			host.WaitFor("[padhost] listening");
			return host;
		}

		public string Output { get { lock (output) return output.ToString(); } }
		/// <summary>
		/// The current output length: passed as `from` to WaitFor, it limits a search to what is
		/// printed afterwards; output only grows, so a mark stays valid.
		/// </summary>
		public int Mark { get { return Output.Length; } }

		public void Send(string lines)
		{
			// Carriage returns are removed and trailing newlines cut to exactly one, so every send
			// ends its last command.
			process.StandardInput.Write(lines.Replace("\r", "").TrimEnd('\n') + "\n");
			process.StandardInput.Flush();
		}

		/// <summary>Waits until the output after `from` holds the text; returns that part of the output.</summary>
		public string WaitFor(string text, int from = 0)
		{
			// Polls every 50 ms for up to 30 seconds.
			for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 30000; Thread.Sleep(50))
			{
				string after = Output.Substring(from);
				if (after.Contains(text)) return after;
			}
			// The timeout message carries the output that was searched.
			throw new TimeoutException("no \"" + text + "\" in:\n" + Output.Substring(from));
		}

		/// <summary>Prints the screen until it shows the text; returns that screen.</summary>
		public string Screen(string text)
		{
			for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 30000; Thread.Sleep(100))
			{
				// The mark is taken before sending, so only a screen printed in answer to this
				// request is looked at.
				int mark = Mark;
				Send("screen");
				// screens[0] is the first screen after the mark; if it lacks the text, a new one
				// is requested 100 ms later.
				string[] screens = PlayerRun.Screens(WaitFor("[end screen]", mark));
				if (screens[0].Contains(text)) return screens[0];
			}
			throw new TimeoutException("no screen with \"" + text + "\" in:\n" + Output);
		}

		public void Dispose()
		{
			// Closing standard input ends the command stream; the IOException comes when the
			// process has already gone.
			try { process.StandardInput.Close(); } catch (IOException) { }
			// A process still running after 15 seconds is killed.
			if (!process.WaitForExit(15000)) process.Kill();
		}
	}

	/// <summary>The phone joins, then the PC starts level 1 and the phone shows its pad screen.</summary>
	static void JoinAndStartLevel1(Run host, Run phone)
	{
		phone.Send(Join);
		// The Disconnect button shows the phone has joined before the PC starts the level.
		phone.Screen("Boutton_Disconnect");
		Pc(host, "sceneLevel1");
		// The pad background shows the phone turned sceneLevel1 into its pad scene.
		phone.Screen("Background_DornezaPad");
	}

	/// <summary>A line typed into PadHost, once it is sent and the phone had time to read it alone.</summary>
	static void Pc(Run host, string line)
	{
		// With the mark, an earlier echo of the same line cannot end the wait.
		int mark = host.Mark;
		host.Send(line);
		host.WaitFor("[padhost] sent " + line, mark);
		Thread.Sleep(300);
	}

	[Fact]
	public void PhoneJoinsByTypedAddressKeepsItsGiftAndAWrongAddressShowsTheError()
	{
		string data = PlayerRun.NewDataDir();
		using (Run host = Run.PadHost())
		using (Run phone = Run.Phone(data))
		{
			// Replacing the 3 s wait with 1.5 s and a print catches the screen before discovery
			// gives up.
			phone.Send(ToAddressField.Replace("wait 3", "wait 1.5\nscreen"));
			Assert.DoesNotContain("Please write down", phone.WaitFor("[end screen]")); // discovery waits 2 s
			// Then polls until the address field shows.
			string field = phone.Screen("textfield");
			Assert.Contains("label \"Please write down your computer's\"", field);
			Assert.Contains("textfield \"\"", field);
			// Join begins with ToAddressField, so this cut leaves only typing the address and
			// pressing OK.
			phone.Send(Join.Substring(ToAddressField.Length));
			host.WaitFor("[padhost] pad connected from 127.0.0.1");
			// The three lines PadHost sends a new pad, in this order.
			host.WaitFor("[padhost] sent _nJoueur1, _Unlocked00, sceneMenu");
			string menu = phone.Screen("Boutton_Disconnect");
			// 30000 is the count after joining; the second run checks it survives a restart.
			Assert.Contains("label \"30000\"", menu);
			// A joined phone shows Disconnect in place of Pad.
			Assert.DoesNotContain("Boutton_Pad", menu);
		}
		// A new phone process on the same data folder, after PadHost has stopped.
		using (Run phone = Run.Phone(data))
		{
			phone.Send(PlayerRun.ToMenu);
			Assert.Contains("label \"30000\"", phone.Screen("Boutton_Pad"));
			phone.Send(ToAddressField.Substring(PlayerRun.ToMenu.Length) + "type 127.0.0.2\nwait 0.1\nclick 480 530\nwait 0.5");
			phone.Screen("Sorry we're not able to make a");
			// OK on the error returns to the Connect screen, and Back from there to the main menu.
			phone.Send("click 480 530\nwait 0.2");
			phone.Screen("Boutton_Connect");
			phone.Send("click 160 590\nwait 1");
			Assert.Contains("label \"30000\"", phone.Screen("Boutton_Pad"));
		}
	}

	[Fact]
	public void PhoneFollowsThePcScenesAndOptions()
	{
		using (Run host = Run.PadHost())
		using (Run phone = Run.Phone(PlayerRun.NewDataDir()))
		{
			phone.Send(Join);
			phone.Screen("Boutton_Disconnect");
			foreach (string scene in new[] { "sceneMenuLevel", "sceneStore", "sceneMenuBuyCoins", "sceneMenu" })
			{
				// Marked before the send, so the scene line has to come after it.
				int before = phone.Mark;
				Pc(host, scene);
				phone.WaitFor("[scene] " + scene, before);
			}
			Pc(host, "sceneLevel2");
			// A level scene from the PC makes the phone load its pad scene.
			phone.WaitFor("[scene] sceneDornezaPad");
			Assert.Contains("Background_DornezaPad", phone.Screen("Background_DornezaPad"));
			Pc(host, "sceneMenu");
			phone.Screen("Boutton_Disconnect");

			Pc(host, "fxOFF");
			int mark = phone.Mark;
			phone.Send("click 480 320\nwait 0.2\nclick 800 580\nwait 0.5"); // the fourth menu visit asks for an ad: a first tap closes it
			// Play on the phone sends the level-menu scene to the PC over TCP.
			host.WaitFor("[tcp] sceneMenuLevel");
			// With effects off from the PC, the tap plays no click sound.
			Assert.DoesNotContain("FX_ButtonClic", phone.WaitFor("[scene] sceneMenuLevel", mark));
			Pc(host, "sceneMenu");
			phone.Screen("Boutton_Disconnect");
			Pc(host, "fxON");
			Pc(host, "musicOFF");
			mark = phone.Mark;
			phone.Send("click 800 100\nwait 1"); // Disconnect, above where Pad is
			host.WaitFor("[padhost] pad disconnected");
			phone.Screen("Boutton_Pad");
			// Output from the Disconnect click on.
			string after = phone.Output.Substring(mark);
			// Effects are on again, so the click sounds.
			Assert.Contains("[sound] play FX_ButtonClic", after);
			// Once the menu scene starts, the music the PC switched off is not played.
			Assert.DoesNotContain("play Menu_Musique", after.Substring(after.IndexOf("[scene] sceneMenu")));
		}
	}

	[Fact]
	public void PadScreenSendsTouchesTiltAndPause()
	{
		using (Run host = Run.PadHost())
		using (Run phone = Run.Phone(PlayerRun.NewDataDir(), lang: "fr_FR.UTF-8"))
		{
			JoinAndStartLevel1(host, phone);
			// A press right of the middle and its release give jump and endJump; a press left of
			// the middle gives attack.
			phone.Send("tilt 0.5\npress 700 300\nwait 0.1\nrelease\nwait 0.1\npress 200 300\nwait 0.1\nrelease\nwait 0.1");
			// Each datagram ends in a double underscore and the phone's address.
			host.WaitFor("[udp] accel_0.75_jump__127.0.0.1");
			host.WaitFor("[udp] accel_0.75_endJump__127.0.0.1");
			host.WaitFor("[udp] accel_0.75_attack__127.0.0.1");
			// Escape and a press at the bottom middle each ask the PC for a pause over TCP.
			foreach (string input in new[] { "key Escape", "press 480 560\nwait 0.1\nrelease" })
			{
				int mark = host.Mark;
				phone.Send(input);
				host.WaitFor("[tcp] Pause", mark);
			}

			// A pause from the PC shows the pause menu with its three buttons.
			Pc(host, "Pause");
			string pause = phone.Screen("Sign_Pause");
			foreach (string button in new[] { "Boutton_Resume", "Boutton_Menu", "Boutton_Restart" }) Assert.Contains(button, pause);
			// 480 200 sends sceneMenu and 480 330 sends ResetGame.
			foreach (var click in new[] { Tuple.Create("480 200", "[tcp] sceneMenu"), Tuple.Create("480 330", "[tcp] ResetGame") })
			{
				int mark = host.Mark;
				phone.Send("click " + click.Item1 + "\nwait 0.2");
				host.WaitFor(click.Item2, mark);
			}
			Pc(host, "Pause");
			phone.Screen("Sign_Pause");
			int before = host.Mark;
			// 480 550 on the pause menu sends Pause again.
			phone.Send("click 480 550\nwait 0.2");
			host.WaitFor("[tcp] Pause", before);
		}
	}

	[Fact]
	public void LevelEndShowsTheEndScreenAddsThePadBananasAndAfterDecoThePhoneJoinsAgain()
	{
		using (Run host = Run.PadHost())
		using (Run phone = Run.Phone(PlayerRun.NewDataDir()))
		{
			JoinAndStartLevel1(host, phone);
			// A count alone updates the pad screen's label.
			Pc(host, "_nbBanane;25;");
			phone.Screen("label \"25\"");
			Pc(host, "_nbBanane;25;levelEnded;120;5;999;3;01;"); // the count and the end may come in one read
			string end = phone.Screen("Sign_EndLevel");
			// 30025 is the 30000 after joining plus 25; the count sent twice is added once.
			foreach (string label in new[] { "Distance:120", "Bananaz:25", "Bonus:5", "999", "30025" }) Assert.Contains("label \"" + label + "\"", end);
			Pc(host, "sceneMenu");
			Assert.Contains("label \"30025\"", phone.Screen("Boutton_Disconnect"));
			// Ends the connection from the PC side.
			Pc(host, "DecoAllDornezaPad");
			phone.WaitFor("[log] deconnexion client!");
			host.WaitFor("[padhost] pad disconnected");
			Assert.Contains("Boutton_Store", phone.Screen("Boutton_Pad"));
			int mark = host.Mark;
			phone.Send(Join.Substring(PlayerRun.ToMenu.Length)); // joins again at the first try
			host.WaitFor("[padhost] pad connected", mark);
			// Joined again, the phone shows Disconnect in place of Pad.
			Assert.DoesNotContain("Boutton_Pad", phone.Screen("Boutton_Disconnect"));
		}
	}

	/// <summary>
	/// Runs the ip tool with the given arguments and reports success; a missing tool throws
	/// Win32Exception at start and counts as failure.
	/// </summary>
	static bool Ip(string args)
	{
		try
		{
			using (Process p = Process.Start(new ProcessStartInfo("ip", args) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true }))
			{
				// Standard error is read to the end before waiting for exit.
				p.StandardError.ReadToEnd();
				p.WaitForExit();
				return p.ExitCode == 0;
			}
		}
		catch (System.ComponentModel.Win32Exception) { return false; }
	}

	[SkippableFact]
	public void PhoneFindsThePcByDiscoveryOnAnotherHost()
	{
		// Names carry the process id, so two test processes pick different names.
		string id = (Process.GetCurrentProcess().Id % 100000).ToString(), pc = "pad" + id + "pc", ph = "pad" + id + "ph";
		bool made = Ip("netns add " + pc) && Ip("netns add " + ph) && Ip("link add v" + id + "pc type veth peer name v" + id + "ph")
			&& Ip("link set v" + id + "pc netns " + pc) && Ip("link set v" + id + "ph netns " + ph)
			&& Ip("-n " + pc + " addr add 10.99.0.1/24 dev v" + id + "pc") && Ip("-n " + ph + " addr add 10.99.0.2/24 dev v" + id + "ph")
			&& Ip("-n " + pc + " link set v" + id + "pc up") && Ip("-n " + ph + " link set v" + id + "ph up");
		try
		{
			// Skipping inside try still runs the cleanup in finally for whatever was made.
			Skip.IfNot(made, "`ip netns` cannot make a second host here (needs root and the ip tool)");
			using (Run host = Run.PadHost("--address 10.99.0.1 --discovery", pc))
			using (Run phone = Run.Phone(PlayerRun.NewDataDir(), "--address 10.99.0.2 --broadcast 10.99.0.255", ph))
			{
				// Pad and Connect, then a wait short of the 3 s the address-field path uses, while
				// discovery still runs.
				phone.Send(PlayerRun.ToMenu + "click 800 165\nwait 1\nclick 480 580\nwait 1");
				host.WaitFor("[discovery] 10.99.0.2");
				// PadHost answers the discovery with its own address, to the phone's port 46001.
				host.WaitFor("[padhost] answered ipServer_10.99.0.1 to 10.99.0.2:46001");
				Assert.Contains("label \"10.99.0.1\"", phone.Screen("We found a computer on your"));
				phone.Send("click 480 530\nwait 1");
				host.WaitFor("[padhost] pad connected from 10.99.0.2");
				phone.Screen("Boutton_Disconnect");
			}
		}
		finally
		{
			// Cleanup runs even after a failed setup, so some of these calls fail and their
			// results are ignored.
			Ip("netns del " + pc);
			Ip("netns del " + ph);
			Ip("link del v" + id + "pc");
		}
	}

	static T Field<T>(object o, string name)
	{
		// Reads a private instance field by name through reflection.
		return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
	}

	[Fact]
	public void ServerMessagesPickTheSceneThePadLevelAndTheOptions()
	{
		// A bare GameObject hosts the components and is destroyed in finally.
		var go = new GameObject("PadTests state");
		try
		{
			StateGame state = go.AddComponent<StateGame>();
			// StateGame's private m_masterServer is filled by reflection with a MasterServer on
			// the same object.
			typeof(StateGame).GetField("m_masterServer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(state, go.AddComponent<MasterServer>());
			var messages = new InterfaceUseMsgFromServer(state);
			// Hands a message to the handler and returns the scene the state will load on its next
			// update.
			Func<string, string> next = msg => { messages.UseMessageNetwork(msg); return Field<string>(state, "levelToLoadNextUpdate"); };
			foreach (string scene in new[] { "sceneMenuLevel", "sceneMenuBuyCoins", "sceneMenu", "sceneOption", "sceneStore", "sceneChoosePersoMulti" })
				Assert.Equal(scene, next(scene));
			// A level scene becomes the pad scene and sets the pad level: sceneLevel3 gives 3, and
			// sceneLevel0 gives 1.
			Assert.Equal("sceneDornezaPad", next("sceneLevel3"));
			Assert.Equal(3, state.getCurrentLevelDornezaPad());
			Assert.Equal("sceneDornezaPad", next("sceneLevel0"));
			Assert.Equal(1, state.getCurrentLevelDornezaPad());
			// The control handler sets the next scene the same way.
			new InterfaceUseMsgControl(state).UseMessageNetwork("sceneMenuBuyCoins");
			Assert.Equal("sceneMenuBuyCoins", Field<string>(state, "levelToLoadNextUpdate"));

			messages.UseMessageNetwork("fxOFF");
			Assert.False(state.getFx());
			messages.UseMessageNetwork("fxON");
			Assert.True(state.getFx());
			messages.UseMessageNetwork("resetShowON");
			Assert.True(state.resetIsShowed());
			messages.UseMessageNetwork("resetShowOFF");
			Assert.False(state.resetIsShowed());

			messages.UseMessageNetwork("ipServer_10.99.0.1");
			// Only the text between the first and second underscores is kept, and addresses are
			// collected in order.
			messages.UseMessageNetwork("ipServer_10.99.0.3_more");
			Assert.Equal(new[] { "10.99.0.1", "10.99.0.3" }, messages.getListIpServer());
		}
		finally { UnityEngine.Object.DestroyImmediate(go); }
	}

	[Fact]
	public void PadDatagramEndsWithThePhoneAddressAndIsReadByThePcEdition()
	{
		var go = new GameObject("PadTests client");
		try
		{
			MasterClient client = go.AddComponent<MasterClient>();
			// Points the client at loopback, where the test listens on port 57002 in the PC's
			// place.
			typeof(MasterClient).GetField("m_ipServer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(client, "127.0.0.1");
			using (var pc = new UdpClient(new IPEndPoint(IPAddress.Loopback, 57002)))
			{
				// A 5 s receive timeout makes a missing datagram throw instead of hanging.
				pc.Client.ReceiveTimeout = 5000;
				client.sendDataToServerUDP("accel_0.75_jump_");
				var from = new IPEndPoint(IPAddress.Any, 0);
				string datagram = Encoding.ASCII.GetString(pc.Receive(ref from));
				// The payload's own trailing underscore is followed by a second one and 127.0.0.1.
				Assert.Equal("accel_0.75_jump__127.0.0.1", datagram);

				var control = new InterfaceUseMsgControl(null);
				control.UseMessageNetwork(""); // what the PC's TCP thread hands on when a pad leaves
				CultureInfo culture = Thread.CurrentThread.CurrentCulture;
				// Parsing runs under fr-FR, whose decimal separator is a comma; the culture is
				// restored in finally.
				Thread.CurrentThread.CurrentCulture = new CultureInfo("fr-FR");
				try { control.UseMessageNetwork(datagram); }
				finally { Thread.CurrentThread.CurrentCulture = culture; }
				// 0.75 still parses as 0.75, and jump reads as a press without attack.
				Assert.Equal(0.75f, control.getValueAccelYJ1());
				Assert.True(control.getBeginPressJumpJ1());
				Assert.False(control.getAttackAndZeroJ1());
			}
		}
		finally { UnityEngine.Object.DestroyImmediate(go); }
	}
}
