// Stand-in for Unity's engine (UnityEngine.dll): rendering, animation, audio, particles, network
// info, WWW and the Android Java bridge, kept as plain state. Sounds print what plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}
	public class MeshRenderer : Renderer { }
	public class MeshFilter : Component { }

	public class Camera : Behaviour
	{
		public float far = 1000f;
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float time;
		public float speed = 1f;
		public bool enabled;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();
		internal void CopyStates() { states = states.Select(s => new AnimationState { name = s.name, clip = s.clip, time = s.time, speed = s.speed, enabled = s.enabled }).ToList(); }
		public AnimationClip clip;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
		public AnimationClip GetClip(string name) { AnimationState s = this[name]; return s == null ? null : s.clip; }
		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip });
			if (this.clip == null) this.clip = clip;
		}
		public bool Play() { return clip != null && Play(states.First(s => s.clip == clip).name); }
		public bool Play(string animation)
		{
			AnimationState st = this[animation];
			if (st == null) return false;
			foreach (AnimationState s in states) s.enabled = s == st;
			return true;
		}
		public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
		/// <summary>
		/// Only advances the time of enabled states; no clip ever ends here and nothing is moved or
		/// sampled.
		/// </summary>
		void Update()
		{
			foreach (AnimationState s in states) if (s.enabled) s.time += Time.deltaTime * s.speed;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		static string Name(AudioClip c) { return c == null ? "(none)" : c.name; }
		/// <summary>
		/// Only prints; isPlaying stays true until Stop or Pause, as no clip ever ends here.
		/// </summary>
		public void Play() { isPlaying = true; Engine.Print("[sound] play " + Name(clip) + (loop ? " (loop)" : "")); }
		public void Stop() { if (isPlaying) Engine.Print("[sound] stop " + Name(clip)); isPlaying = false; }
		public void Pause() { if (isPlaying) Engine.Print("[sound] pause " + Name(clip)); isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { Engine.Print("[sound] play " + Name(clip)); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop = true;
		public bool enableEmission = true;
		float startTime;
		public float time { get { return Time.time - startTime; } set { startTime = Time.time - value; } }
		public float duration = 1f;
		public void Play(bool withChildren) { isPlaying = true; time = 0; }
		/// <summary>A system that does not loop is alive for its duration after Play.</summary>
		public bool IsAlive(bool withChildren) { return isPlaying && (loop || time < duration); }
	}

	public struct NetworkPlayer
	{
		internal string address;
		public string ipAddress { get { return address; } }
	}

	public static class Network
	{
		/// <summary>This machine's address as the game sees it; the host may set another of this machine's.</summary>
		public static string address = "127.0.0.1";
		public static NetworkPlayer player { get { return new NetworkPlayer { address = address }; } }
	}

	public sealed class WWW
	{
		public string error;
		public string text = "";
		/// <summary>
		/// Reports done at once; text stays empty and error null unless set, as nothing is
		/// downloaded.
		/// </summary>
		public bool isDone { get { return true; } }
	}

	/// <summary>Android's Java bridge: there is no Java here, so calls do nothing.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		/// <summary>
		/// Always the default value, as there is no Java field to read.
		/// </summary>
		public T GetStatic<T>(string fieldName) { return default(T); }
		/// <summary>
		/// Prints the method name instead of calling into Java.
		/// </summary>
		public void CallStatic(string methodName, params object[] args) { Engine.Print("[ad] AdUnion " + methodName + " asked for"); }
		public void Dispose() { }
	}
	public static class AndroidJNI
	{
		public static int AttachCurrentThread() { return 0; }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
