// Stand-in for Unity's engine (UnityEngine.dll): Application, Time, Screen, Debug, Resources and
// the plain asset types. The game is the Android build.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// Always Android here, while Unity reports the platform the player actually runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;
		/// <summary>
		/// The process's working directory, not a per-app data folder as in Unity.
		/// </summary>
		public static string persistentDataPath = Directory.GetCurrentDirectory();
		public static bool runInBackground;
		public static int targetFrameRate = -1;
		public static string loadedLevelName = string.Empty;
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void OpenURL(string url) { Engine.Print("[url] " + url); }
		/// <summary>
		/// Only prints and sets a flag for the host; Unity closes the player.
		/// </summary>
		public static void Quit() { Engine.Print("[quit]"); Engine.quitRequested = true; }
	}

	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		internal static void BeginFrame(float dt)
		{
			deltaTime = dt * timeScale;
			time += deltaTime;
		}
	}

	public static class SleepTimeout { public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Fixed size; Unity's Screen reports the real display.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("[log] " + message); }
		public static void LogError(object message) { Engine.Print("[error] " + message); }
	}

	public static class Resources
	{
		/// <summary>Folder of the game's Resources; the host sets it.</summary>
		public static string root = "Resources";

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o = Engine.Prefab(path);
			if (o == null) o = LoadFile(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}

		static Object LoadFile(string path)
		{
			string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? "");
			string file = Path.GetFileName(path);
			if (!Directory.Exists(dir))
			{
				// Unity's asset paths are case-insensitive
				dir = FindDir(root, Path.GetDirectoryName(path));
				if (dir == null) return null;
			}
			string found = Directory.GetFiles(dir).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase));
			if (found == null) return null;
			switch (Path.GetExtension(found).ToLowerInvariant())
			{
				case ".xml": case ".txt": case ".bytes": return new TextAsset(File.ReadAllBytes(found)) { name = file };
				case ".png": return Texture2D.FromPng(File.ReadAllBytes(found), file);
				// A clip with only a name and no audio data, unlike a clip Unity loads.
				case ".wav": return new AudioClip { name = file };
				case ".ttf": return new Font { name = file };
			}
			return null;
		}

		static string FindDir(string from, string rel)
		{
			string dir = from;
			foreach (string part in (rel ?? "").Split(new[] { '/', '\\' }, StringSplitOptions.RemoveEmptyEntries))
			{
				if (!Directory.Exists(dir)) return null;
				dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
				if (dir == null) return null;
			}
			return dir;
		}
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(byte[] data) { this.data = data; }
		public byte[] bytes { get { return data; } }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		internal static Texture2D FromPng(byte[] png, string name)
		{
			int w = png.Length >= 24 ? png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19] : 0;
			int h = png.Length >= 24 ? png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] : 0;
			return new Texture2D(w, h) { name = name };
		}
	}

	public class Font : Object { }
	public class AudioClip : Object { }
	public class Material : Object
	{
		public Texture mainTexture;
	}
}
