// Stand-in for Unity's player loop: not a Unity API. The host (stubs/Player) registers scenes and
// prefabs here and runs frames; messages are found by reflection, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Component> awakePending = new List<Component>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static bool building;
		static string levelToLoad;
		static float fixedTime;

		/// <summary>Scenes by name: each builds its objects in code.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		/// <summary>Prefabs by Resources path (case-insensitive): each builds the original object once.</summary>
		public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, GameObject> prefabCache = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
		/// <summary>Called for every line the game prints (Debug.Log, sounds, scene changes, URLs).</summary>
		public static Action<string> output = Console.WriteLine;
		public static bool quitRequested;

		public static void Print(string line) { output(line); }

		/// <summary>Builds a scene: objects made inside get Awake only once all of them are made.</summary>
		public static void BuildScene(string name, Action build)
		{
			Application.loadedLevelName = name;
			building = true;
			try { build(); }
			finally { building = false; }
			RunAwakes();
		}

		internal static GameObject Prefab(string path)
		{
			GameObject go;
			if (prefabCache.TryGetValue(path, out go) && !go.destroyed) return go;
			Func<GameObject> make;
			if (!prefabs.TryGetValue(path, out make)) return null;
			bool was = building;
			building = true;
			go = make();
			building = was;
			// The prefab here is a live, inactive object kept across loads, not an asset outside
			// every scene as in Unity; its scripts' pending Awakes are dropped below, so it never
			// wakes.
			go.SetActive(false);
			go.dontDestroyOnLoad = true;
			go.isPrefab = true;
			prefabCache[path] = go;
			awakePending.RemoveAll(c => c.go.transform.root.gameObject == go);
			return go;
		}

		internal static void ComponentAdded(Component c)
		{
			if (!(c is MonoBehaviour)) { c.awoken = true; return; }
			if (building || !c.go.activeInHierarchy) { awakePending.Add(c); return; }
			Awake(c);
		}

		static void Awake(Component c)
		{
			c.awoken = true;
			var b = (MonoBehaviour)c;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed) Call(b, "OnEnable");
		}

		static void RunAwakes()
		{
			foreach (Component c in awakePending.ToArray())
			{
				if (c.awoken || c.destroyed || !c.go.activeInHierarchy || c.go.root.isPrefab) continue;
				awakePending.Remove(c);
				Awake(c);
			}
		}

		internal static void ActivationChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now == wasActive || building) return;
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour>(true))
			{
				if (!b.go.activeInHierarchy && now) continue;
				if (!b.awoken) { if (now) { awakePending.Remove(b); Awake(b); } }
				else if (b.enabled) Call(b, now ? "OnEnable" : "OnDisable");
			}
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			methods[key] = m;
			return m;
		}

		internal static bool Call(MonoBehaviour b, string name) { return Call(b, name, new object[0], false); }

		/// <summary>Calls a message; an exception is printed and the loop goes on, as in Unity.</summary>
		internal static bool Call(MonoBehaviour b, string name, object[] args, bool sendMessage)
		{
			MethodInfo m = FindMethod(b.GetType(), name);
			if (m == null) return false;
			int n = m.GetParameters().Length;
			try
			{
				object r = m.Invoke(b, n == 0 ? null : args.Length >= n ? args.Take(n).ToArray() : new object[n]);
				if (r is IEnumerator && !sendMessage) StartCoroutine(b, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { LogException(e.InnerException); }
			return true;
		}

		internal static void LogException(Exception e)
		{
			string trace = string.Join("\n", (e.StackTrace ?? "").Split('\n').TakeWhile(l => !l.Contains("System.Reflection") && !l.Contains("(wrapper")));
			Print(e.GetType().FullName + ": " + e.Message + "\n" + trace);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			Step(c);
			if (!c.done) coroutines.Add(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				bool more;
				try { more = c.stack.Peek().MoveNext(); }
				catch (Exception e) { LogException(e); c.done = true; return; }
				if (!more) { c.stack.Pop(); continue; }
				object y = c.stack.Peek().Current;
				if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				else if (y is Coroutine) c.waitFor = (Coroutine)y;
				else if (y is WWW) c.waitWww = (WWW)y;
				return;
			}
			c.done = true;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					var b = c as MonoBehaviour;
					if (b != null && b.enabled && !b.destroyed && b.awoken && go.activeInHierarchy) yield return b;
				}
			}
		}

		static void ForEach(string message)
		{
			foreach (MonoBehaviour b in Live())
			{
				if (!b.started) { b.started = true; Call(b, "Start"); }
				if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, message);
			}
		}

		/// <summary>One frame of the player loop, dt seconds of real time long.</summary>
		public static void Frame(float dt)
		{
			Time.BeginFrame(dt);
			RunAwakes();
			foreach (MonoBehaviour b in Live())
				if (!b.started) { b.started = true; Call(b, "Start"); }
			if (Time.timeScale > 0)
			{
				float frameDelta = Time.deltaTime;
				fixedTime += frameDelta;
				Time.deltaTime = Time.fixedDeltaTime; // as in Unity, FixedUpdate sees the fixed step
				// Runs as many fixed steps as the frame's time allows; Unity caps a long frame by
				// Time.maximumDeltaTime, which this loop does not.
				while (fixedTime >= Time.fixedDeltaTime)
				{
					fixedTime -= Time.fixedDeltaTime;
					ForEach("FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
				}
				Time.deltaTime = frameDelta;
			}
			ForEach("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { coroutines.Remove(c); continue; }
				if (c.waitUntil > Time.time || (c.waitFor != null && !c.waitFor.done) || (c.waitWww != null && !c.waitWww.isDone)) continue;
				c.waitUntil = 0; c.waitFor = null; c.waitWww = null;
				Step(c);
				if (c.done) coroutines.Remove(c);
			}
			ForEach("LateUpdate");
			GUI.RunFrame(Live);
			Input.EndFrame();
			EndFrame();
		}

		static void EndFrame()
		{
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			if (levelToLoad != null)
			{
				string name = levelToLoad;
				levelToLoad = null;
				foreach (GameObject go in objects.ToArray())
					if (ReferenceEquals(go.transform.parent, null) && !go.dontDestroyOnLoad) DestroyNow(go);
				Action build;
				Print("[scene] " + name);
				// A name with no registered scene still destroys the old objects and leaves an
				// empty scene, where Unity refuses to load a level it does not have and keeps the
				// current one.
				if (scenes.TryGetValue(name, out build)) BuildScene(name, build);
				else { Application.loadedLevelName = name; Print("[scene] no scene registered as " + name); }
			}
		}

		internal static void LoadLevel(string name) { levelToLoad = name; }

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray()) DestroyComponent(c, active);
				go.destroyed = true;
				objects.Remove(go);
				if (!ReferenceEquals(go.transform.parent, null)) go.transform.parent.children.Remove(go.transform);
				return;
			}
			var comp = obj as Component;
			if (comp != null) { DestroyComponent(comp, comp.go.activeInHierarchy); comp.go.components.Remove(comp); }
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			var b = c as MonoBehaviour;
			if (b != null && b.awoken)
			{
				if (active && b.enabled) Call(b, "OnDisable");
				Call(b, "OnDestroy");
			}
			coroutines.RemoveAll(x => x.owner == c);
			c.destroyed = true;
		}

		/// <summary>Sends a message with no argument to every live script that has it (OnApplicationQuit...).</summary>
		public static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Live()) Call(b, message);
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(original, map);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (Object o in map.Values.ToArray())
				if (o is Component && !(o is Transform)) Remap(o, map);
			clone.name = original.name + "(Clone)";
			clone.isPrefab = false;
			clone.dontDestroyOnLoad = false;
			if (!building) RunAwakes();
			return clone;
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
			go.activeSelfFlag = src.activeSelfFlag || src.isPrefab;
			map[src] = go;
			bool was = building;
			building = true;
			foreach (Component c in src.components)
			{
				if (c.destroyed) continue;
				var copy = (Component)c.Clone();
				copy.go = go; copy.destroyed = false; copy.awoken = false; copy.started = false;
				if (copy is Transform)
				{
					var t = (Transform)copy;
					t.ResetHierarchy();
				}
				go.components.Add(copy);
				map[c] = copy;
				ComponentAdded(copy);
			}
			building = was;
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.SetParentLocal(go.transform);
			}
			return go;
		}

		static void Remap(Object o, Dictionary<Object, Object> map)
		{
			// Points every instance field, private and non-serialized ones too, and each element
			// of Object arrays, at its copy when it refers into the cloned tree; lists are not
			// remapped. Unity's Instantiate works through serialized fields, lists included.
			for (Type t = o.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					Object mapped;
					if (v is Object && map.TryGetValue((Object)v, out mapped)) f.SetValue(o, mapped);
					else if (v is Array && typeof(Object).IsAssignableFrom(v.GetType().GetElementType()))
					{
						var a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
						{
							var e = a.GetValue(i) as Object;
							if (e != null && map.TryGetValue(e, out mapped)) a.SetValue(mapped, i);
						}
						f.SetValue(o, a);
					}
				}
		}
	}
}
