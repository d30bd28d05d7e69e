// Stand-in for Unity's immediate-mode GUI (UnityEngine.dll): per frame a Layout event, the input
// events, then Repaint. What is drawn during Repaint is recorded: that list is "the screen".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, KeyDown = 4, Repaint = 7, Layout = 8, Used = 12,
		repaint = 7, layout = 8
	}

	public enum TextAnchor { UpperLeft, UpperCenter, MiddleCenter = 4, MiddleRight }

	public class Event
	{
		public static Event current = new Event { type = EventType.Layout };
		public EventType type;
		public Vector2 mousePosition;
		public KeyCode keyCode;
		public void Use() { type = EventType.Used; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		/// <summary>
		/// The name is ignored and a blank default style comes back, where Unity looks the name up
		/// in the current GUI skin.
		/// </summary>
		public static implicit operator GUIStyle(string name) { return new GUIStyle(); }
		/// <summary>A plain measure: each character 0.6 of the font size wide, one line high.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			float size = fontSize > 0 ? fontSize : 16;
			string text = content.text ?? "";
			return new Vector2(text.Length * size * 0.6f, size * 1.2f);
		}
	}

	public class GUIContent
	{
		public string text = "";
		public GUIContent(string text) { this.text = text; }
	}

	/// <summary>One element drawn during the last Repaint: what the screen shows.</summary>
	public class ScreenElement
	{
		public string kind, content;
		public Rect rect;
		public override string ToString() { return kind + " \"" + content + "\" " + rect; }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		/// <summary>
		/// Nothing here reads depth: OnGUI runs in the order live() yields the behaviours, where
		/// Unity orders scripts by their GUI.depth.
		/// </summary>
		public static int depth;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();
		static Vector2 offset;
		static List<ScreenElement> drawing = new List<ScreenElement>();
		/// <summary>The screen of the last complete frame.</summary>
		public static List<ScreenElement> screen = new List<ScreenElement>();
		/// <summary>Events the host queues for the next frame's OnGUI passes.</summary>
		public static readonly List<Event> pending = new List<Event>();
		/// <summary>Text the host types into the focused text field on the next frame.</summary>
		public static string typed;
		static Rect focusedField, hotButton;
		static bool hasFocus, hasHot;

		/// <summary>Records an element of the screen (used by the UIToolkit stand-in too).</summary>
		public static void Record(string kind, string content, Rect rect)
		{
			drawing.Add(new ScreenElement { kind = kind, content = content, rect = rect });
		}

		static Rect Abs(Rect r) { return new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height); }
		static bool Repainting { get { return Event.current.type == EventType.Repaint; } }
		static string Name(Texture t) { return t == null ? "" : t.name; }

		internal static void RunFrame(Func<IEnumerable<MonoBehaviour>> live)
		{
			var events = new List<Event>(pending);
			pending.Clear();
			Pass(live, new Event { type = EventType.Layout });
			foreach (Event e in events)
			{
				Pass(live, new Event { type = EventType.Layout });
				Pass(live, e);
				if (e.type == EventType.MouseUp) hasHot = false; // a release lets go of the hot button
			}
			drawing = new List<ScreenElement>();
			Pass(live, new Event { type = EventType.Repaint });
			screen = drawing;
			typed = null;
			if (hasFocus && !drawing.Exists(d => d.kind == "textfield" && d.rect.Equals(focusedField))) hasFocus = false; // a field no longer drawn loses the focus
		}

		static void Pass(Func<IEnumerable<MonoBehaviour>> live, Event e)
		{
			foreach (MonoBehaviour b in live())
			{
				if (!b.started) continue;
				Event.current = e;
				groups.Clear(); offset = Vector2.zero;
				color = Color.white;
				Engine.Call(b, "OnGUI");
			}
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (Repainting && image != null) Record("texture", Name(image), Abs(position));
		}

		public static void Label(Rect position, string text) { Label(position, text, (GUIStyle)null); }
		public static void Label(Rect position, string text, GUIStyle style)
		{
			if (Repainting && !string.IsNullOrEmpty(text)) Record("label", text, Abs(position));
		}

		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text), null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text), style); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style)
		{
			Rect r = Abs(position);
			Event e = Event.current;
			if (Repainting)
			{
				string what = content.text;
				if (!string.IsNullOrEmpty(what)) Record("button", what, r);
				return false;
			}
			if (e.type == EventType.MouseDown && r.Contains(e.mousePosition)) { hotButton = r; hasHot = true; e.Use(); } // the press makes it the hot button
			else if (e.type == EventType.MouseUp && hasHot && hotButton.Equals(r)) { hasHot = false; e.Use(); return r.Contains(e.mousePosition); }
			return false;
		}

		public static string TextField(Rect position, string text) { return TextField(position, text, -1, null); }
		/// <summary>
		/// Unlike Unity, which edits a field on key events, the host's typed text replaces the
		/// whole value during the Repaint pass, and the first field drawn takes the focus when none
		/// has it.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			Rect r = Abs(position);
			Event e = Event.current;
			if (e.type == EventType.MouseDown && r.Contains(e.mousePosition)) { focusedField = r; hasFocus = true; }
			if (Repainting)
			{
				if (!hasFocus) { focusedField = r; hasFocus = true; }
				Record("textfield", text, r);
				if (typed != null && focusedField.Equals(r))
				{
					text = typed;
					if (maxLength >= 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
				}
			}
			return text;
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}
		public static void EndGroup() { offset = groups.Count > 0 ? groups.Pop() : Vector2.zero; }
	}

	public sealed class GUILayoutOption
	{
		internal float width = -1, height = -1;
	}

	/// <summary>Automatic layout: elements stacked from the top left, 20 high unless told.</summary>
	public static class GUILayout
	{
		static float y;
		static Event last;
		static Rect Next(GUILayoutOption[] options)
		{
			if (!ReferenceEquals(last, Event.current)) { last = Event.current; y = 0; }
			// Unity sizes a layout element to its content and the space around it; here it is 200
			// wide unless a Width option says otherwise.
			float w = 200, h = 20;
			foreach (GUILayoutOption o in options) { if (o.width >= 0) w = o.width; if (o.height >= 0) h = o.height; }
			var r = new Rect(0, y, w, h);
			y += h;
			return r;
		}
		public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption { height = height }; }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(options), text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(Next(options), text); }
	}
}
