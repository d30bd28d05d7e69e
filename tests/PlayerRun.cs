using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

/// <summary>Runs the Player as its own process, as a person would, and returns what it printed.</summary>
public static class PlayerRun
{
	public static string NewDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>The screens printed by the `screen` commands, in order: one string each.</summary>
	public static string[] Screens(string output)
	{
		return output.Split(new[] { "[screen] " }, StringSplitOptions.None).Skip(1)
			.Select(s => s.Substring(0, s.IndexOf("[end screen]", StringComparison.Ordinal))).ToArray();
	}

	/// <summary>Commands that skip the splash and the intro and wait on the main menu, with a tap on no button to close the ad of a first visit.</summary>
	public const string ToMenu = "wait 0.2\nclick 480 320\nwait 0.2\nclick 480 320\nwait 0.5\nclick 480 320\nwait 0.2\n";

	/// <summary>Runs the commands; lang, if given, is the LANG of the Player's process (the device's language).</summary>
	public static string Run(string commands, string dataDir = null, string extraArgs = "", string lang = null)
	{
		string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe");
		var info = new ProcessStartInfo("mono", "\"" + exe + "\" --fast --seed 1 --data \"" + (dataDir ?? NewDataDir()) + "\" " + extraArgs)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		if (lang != null) info.EnvironmentVariables["LANG"] = lang;
		using (Process p = Process.Start(info))
		{
			Task<string> output = p.StandardOutput.ReadToEndAsync();
			Task<string> error = p.StandardError.ReadToEndAsync();
			try
			{
				p.StandardInput.Write(commands.Replace("\r", "") + "\nquit\n");
				p.StandardInput.Close();
			}
			catch (IOException) { }
			if (!p.WaitForExit(120000)) { p.Kill(); throw new TimeoutException("the Player did not end:\n" + output.Result); }
			return output.Result + error.Result;
		}
	}
}
