// Stand-in for Unity's engine (UnityEngine.dll): Input, fed by the host (stubs/Player) each frame.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { Space = 32, B = 98, LeftArrow = 276, RightArrow = 275, Home = 278, LeftControl = 306, Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static Touch[] m_touches = new Touch[0];

		public static Vector3 mousePosition;
		public static Vector3 acceleration = new Vector3(0, 0, -1);
		public static Touch[] touches { get { return m_touches; } }
		public static int touchCount { get { return m_touches.Length; } }
		public static Touch GetTouch(int index) { return m_touches[index]; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }

		// The default input manager: Jump is Space, Fire1 is left Control or the mouse, Horizontal the arrows.
		static KeyCode[] Keys(string button)
		{
			switch (button)
			{
				case "Jump": return new[] { KeyCode.Space };
				case "Fire1": return new[] { KeyCode.LeftControl };
			}
			return new KeyCode[0];
		}
		public static bool GetButton(string name) { return Keys(name).Any(GetKey) || (name == "Fire1" && mouseHeld[0]); }
		public static bool GetButtonDown(string name) { return Keys(name).Any(GetKeyDown) || (name == "Fire1" && mouseDown[0]); }
		public static bool GetButtonUp(string name) { return Keys(name).Any(GetKeyUp) || (name == "Fire1" && mouseUp[0]); }
		/// <summary>
		/// This returns the raw -1, 0 or 1, where Unity's GetAxis eases toward that value by the
		/// axis's sensitivity and gravity.
		/// </summary>
		public static float GetAxis(string name) { return GetAxisRaw(name); }
		public static float GetAxisRaw(string name)
		{
			// Any other axis name gives 0 here, where Unity throws an ArgumentException for an
			// axis not set up in the input manager.
			if (name != "Horizontal") return 0f;
			return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
		}

		// Host side: what happens in the coming frame.
		public static void KeyPress(KeyCode key) { held.Add(key); down.Add(key); }
		public static void KeyRelease(KeyCode key) { held.Remove(key); up.Add(key); }
		public static void MousePress(Vector2 pos) { mousePosition = pos; mouseHeld[0] = true; mouseDown[0] = true; }
		public static void MouseMove(Vector2 pos) { mousePosition = pos; }
		public static void MouseRelease(Vector2 pos) { mousePosition = pos; mouseHeld[0] = false; mouseUp[0] = true; }
		public static void SetTouches(Touch[] touches) { m_touches = touches; }

		internal static void EndFrame()
		{
			down.Clear(); up.Clear();
			for (int i = 0; i < 3; i++) { mouseDown[i] = false; mouseUp[i] = false; }
		}
	}
}
