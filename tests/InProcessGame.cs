using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's classes run inside the test process, for tests of single rules: one boot scene and
/// one data folder for the whole process, since the game's singletons (DataPlayer, RefStateGame,
/// the managers) live as long as the process. Tests using it belong to the "game in process"
/// collection, so that they never run at the same time.
/// </summary>
public static class InProcessGame
{
	public const string Collection = "game in process";
	static readonly object gate = new object();
	static string dataDir;

	/// <summary>Builds the boot scene once; returns the data folder of the process's profile.</summary>
	public static string Boot()
	{
		lock (gate)
		{
			if (dataDir != null) return dataDir;
			dataDir = PlayerRun.NewDataDir();
			Application.persistentDataPath = dataDir;
			for (string dir = AppDomain.CurrentDomain.BaseDirectory; dir != null; dir = Path.GetDirectoryName(dir))
				if (Directory.Exists(Path.Combine(dir, "src", "Resources"))) { Resources.root = Path.Combine(dir, "src", "Resources"); break; }
			Engine.output = line => { };
			Scenes.Register();
			Engine.BuildScene("boot", Scenes.Boot);
			// the process's own profile is the one in dataDir
			DataPlayer.Instance.getNbBanane();
			Frames(2);
			return dataDir;
		}
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++) Engine.Frame(1f / 60f);
	}

	/// <summary>
	/// A DataPlayer of its own reading (or, if it has none, starting) the profile in dir, as the
	/// game does on its next start. The process's own DataPlayer.Instance is left as it is.
	/// </summary>
	public static DataPlayer Profile(string dir)
	{
		DataPlayer profile = null;
		InDataDir(dir, () => profile = (DataPlayer)Activator.CreateInstance(typeof(DataPlayer), true));
		return profile;
	}

	/// <summary>
	/// Writes a profile into a new data folder with the game's own code: a new player's profile,
	/// changed by change (whose saves go to that folder), then saved as majAchievment does.
	/// </summary>
	public static string WriteProfile(Action<DataPlayer> change)
	{
		string dir = PlayerRun.NewDataDir();
		DataPlayer profile = Profile(dir);
		InDataDir(dir, () => { change(profile); profile.majAchievment(); });
		return dir;
	}

	/// <summary>Runs action with the game's data folder set to dir.</summary>
	public static void InDataDir(string dir, Action action)
	{
		Boot();
		string was = Application.persistentDataPath;
		Application.persistentDataPath = dir;
		try { action(); }
		finally { Application.persistentDataPath = was; }
	}
}
