// The start: a console program that does the Unity player's part. It builds the boot scene and
// the registered scenes and prefabs in code, runs frames, feeds the commands read from standard
// input as touches, mouse and keys, and prints what the game prints and what the screen shows.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Program
{
	const float FrameTime = 1f / 60f;
	static readonly BlockingCollection<string> commands = new BlockingCollection<string>();
	static bool held;
	static Action afterFrame;
	static Vector2 heldAt;

	public static int Main(string[] args)
	{
		bool fast = false;
		string data = Directory.GetCurrentDirectory();
		MasterClient.ipBroadcast = System.Net.IPAddress.Loopback; // the phone's discovery goes to this machine unless told
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--data": data = args[++i]; break;
				case "--fast": fast = true; break;
				case "--seed": UnityEngine.Random.seed = int.Parse(args[++i]); break;
				case "--address": Network.address = args[++i]; break;
				case "--broadcast": MasterClient.ipBroadcast = System.Net.IPAddress.Parse(args[++i]); break;
				default: Console.Error.WriteLine("usage: Player.exe [--data DIR] [--fast] [--seed N] [--address IP] [--broadcast IP]"); return 2;
			}
		}
		Directory.CreateDirectory(data);
		Application.persistentDataPath = Path.GetFullPath(data);
		Resources.root = FindResources();
		Engine.output = line => { Console.WriteLine(line); Console.Out.Flush(); };
		Scenes.Register();
		Engine.BuildScene("boot", Scenes.Boot);

		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null) commands.Add(line);
			commands.CompleteAdding();
		}) { IsBackground = true }.Start();

		var clock = Stopwatch.StartNew();
		long frame = 0;
		int waitFrames = 0;
		while (!Engine.quitRequested)
		{
			if (waitFrames > 0) waitFrames--;
			else
			{
				string cmd;
				if (commands.TryTake(out cmd)) waitFrames = Run(cmd.Trim());
				else if (commands.IsCompleted) break;
			}
			Step();
			frame++;
			if (!fast)
			{
				long due = (long)(frame * FrameTime * 1000) - clock.ElapsedMilliseconds;
				if (due > 0) Thread.Sleep((int)due);
			}
		}
		Engine.Broadcast("OnApplicationQuit");
		return 0;
	}

	/// <summary>One frame; then the touch that began or ended in it moves on to its next phase.</summary>
	static void Step()
	{
		// Each frame is given exactly 1/60 s, whatever the real time. Without --fast the loop only
		// sleeps to keep that pace, and with it frames run back to back, while Unity's
		// Time.deltaTime follows the real time of each frame.
		Engine.Frame(FrameTime);
		Action next = afterFrame;
		afterFrame = null;
		if (next != null) next();
	}

	static string FindResources()
	{
		for (string dir = AppDomain.CurrentDomain.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
		{
			string res = Path.Combine(dir, "src", "Resources");
			if (Directory.Exists(res)) return res;
		}
		return Path.Combine(Directory.GetCurrentDirectory(), "src", "Resources");
	}

	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// GUI points have y down; Input's mouse and touches have y up.
	static Vector2 Flip(Vector2 gui) { return new Vector2(gui.x, Screen.height - gui.y); }

	static Touch MakeTouch(Vector2 gui, TouchPhase phase, Vector2 delta)
	{
		// Only one finger is used here: fingerId is always 0 and tapCount always 1, where Unity
		// counts quick repeated taps.
		return new Touch { fingerId = 0, position = Flip(gui), deltaPosition = delta, phase = phase, tapCount = 1 };
	}

	/// <summary>Runs one command; returns how many frames the commands wait after it.</summary>
	static int Run(string cmd)
	{
		string[] p = cmd.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return 0;
		string arg = p.Length > 1 ? p[1] : "";
		string[] a = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (p[0])
			{
				case "click":
				{
					var pos = new Vector2(F(a[0]), F(a[1]));
					Press(pos);
					Step();
					Release();
					return 1;
				}
				case "press":
				{
					var pos = new Vector2(F(a[0]), F(a[1]));
					if (held)
					{
						Input.SetTouches(new[] { MakeTouch(pos, TouchPhase.Moved, Flip(pos) - Flip(heldAt)) });
						Input.MouseMove(Flip(pos));
						heldAt = pos;
					}
					else Press(pos);
					return 0;
				}
				case "release": if (held) Release(); return 0;
				case "key":
				{
					var key = (KeyCode)Enum.Parse(typeof(KeyCode), arg.Trim(), true);
					Input.KeyPress(key);
					// Only a KeyDown GUI event is queued here; Unity also sends a KeyUp event when
					// the key is released.
					GUI.pending.Add(new UnityEngine.Event { type = UnityEngine.EventType.KeyDown, keyCode = key });
					Step();
					Input.KeyRelease(key);
					return 1;
				}
				case "tilt": Input.acceleration = new Vector3(F(a[0]), Input.acceleration.y, Input.acceleration.z); return 0;
				case "type": GUI.typed = arg; return 1;
				case "wait": return (int)Math.Round(F(a[0]) / FrameTime);
				case "screen":
					Console.WriteLine("[screen] " + Application.loadedLevelName);
					foreach (ScreenElement e in GUI.screen) Console.WriteLine("  " + e);
					Console.WriteLine("[end screen]");
					return 0;
				case "quit": Engine.quitRequested = true; return 0;
				default: Console.WriteLine("[player] unknown command: " + cmd); return 0;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("[player] bad command: " + cmd);
			return 0;
		}
	}

	static void Press(Vector2 pos)
	{
		held = true; heldAt = pos;
		Input.SetTouches(new[] { MakeTouch(pos, TouchPhase.Began, Vector2.zero) });
		Input.MousePress(Flip(pos));
		GUI.pending.Add(new UnityEngine.Event { type = UnityEngine.EventType.MouseDown, mousePosition = pos });
		afterFrame = () => { if (held) Input.SetTouches(new[] { MakeTouch(heldAt, TouchPhase.Stationary, Vector2.zero) }); };
	}

	static void Release()
	{
		held = false;
		Input.SetTouches(new[] { MakeTouch(heldAt, TouchPhase.Ended, Vector2.zero) });
		Input.MouseRelease(Flip(heldAt));
		GUI.pending.Add(new UnityEngine.Event { type = UnityEngine.EventType.MouseUp, mousePosition = heldAt });
		afterFrame = () => Input.SetTouches(new Touch[0]);
	}
}
