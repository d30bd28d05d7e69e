using System;
using System.Diagnostics;
using System.IO;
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

	public static string Run(string commands, string dataDir = null, string extraArgs = "")
	{
		string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Player.exe");
		var info = new ProcessStartInfo("mono", "\"" + exe + "\" --fast --seed 1 --data \"" + (dataDir ?? NewDataDir()) + "\" " + extraArgs)
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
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
