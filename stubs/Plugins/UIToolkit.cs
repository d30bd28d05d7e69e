// Stand-in for the UIToolkit plugin: toolkits, bitmap-font texts and sprites kept as plain state.
// Each UIToolkit draws its visible texts ("uitext") and sprites ("sprite") into the screen
// during the Repaint pass. Texts are placed in pixels from the top left (y down); sprites keep
// UIToolkit's position, where y is negative going down.
using System.Collections.Generic;
using UnityEngine;

public enum UITextAlignMode { Left, Center, Right }
public enum UITextVerticalAlignMode { Top, Middle, Bottom }

public class UIToolkit : MonoBehaviour
{
	public int layer;
	public Material material;
	public string texturePackerConfigName;

	// every toolkit in the order it woke; the first live one owns sprites made without one
	static readonly List<UIToolkit> toolkits = new List<UIToolkit>();
	internal static readonly List<UITextInstance> texts = new List<UITextInstance>();
	internal static readonly List<UISprite> sprites = new List<UISprite>();

	internal static UIToolkit firstToolkit
	{
		get
		{
			foreach (UIToolkit t in toolkits) if (t != null) return t;
			return null;
		}
	}

	void Awake() { toolkits.Add(this); }
	void OnDestroy() { toolkits.Remove(this); }

	void OnGUI()
	{
		if (Event.current.type != EventType.Repaint) return;
		foreach (UITextInstance t in texts.ToArray())
			if (!t.hidden && t.parent.manager == this) GUI.Record("uitext", t.text, t.rect);
		foreach (UISprite s in sprites.ToArray())
		{
			if (s.hidden) continue;
			UIToolkit owner = s.manager != null ? s.manager : firstToolkit;
			if (owner == this) GUI.Record("sprite", s.name, s.rect);
		}
	}
}

/// <summary>A bitmap font on a toolkit; its text instances draw through that toolkit.</summary>
public class UIText
{
	// plain glyph size at scale 1
	internal const float LineHeight = 48f, CharWidth = 24f;
	internal readonly UIToolkit manager;

	public UIText(UIToolkit manager, string fontFilename, string textureFilename)
	{
		this.manager = manager;
	}

	public UITextInstance addTextInstance(string text, float xPos, float yPos, float scale, int depth, Color color)
	{
		var t = new UITextInstance(this, text, xPos, yPos, scale);
		UIToolkit.texts.Add(t);
		return t;
	}
}

public class UITextInstance
{
	internal readonly UIText parent;
	string m_text;
	public float xPos, yPos;
	public float scale;
	public bool hidden;
	public UITextAlignMode alignMode = UITextAlignMode.Left;
	public UITextVerticalAlignMode verticalAlignMode = UITextVerticalAlignMode.Top;
	public float width { get; private set; }
	public float height { get; private set; }

	internal UITextInstance(UIText parent, string text, float xPos, float yPos, float scale)
	{
		this.parent = parent;
		this.xPos = xPos;
		this.yPos = yPos;
		this.scale = scale;
		this.text = text;
	}

	/// <summary>Setting the text measures it again.</summary>
	public string text
	{
		get { return m_text; }
		set { m_text = value ?? ""; UpdateSize(); }
	}

	/// <summary>Changes the text but keeps the measured width and height.</summary>
	public void setTextNoUpdateSize(string newText) { m_text = newText ?? ""; }

	void UpdateSize()
	{
		string[] lines = m_text.Split('\n');
		int longest = 0;
		foreach (string l in lines) if (l.Length > longest) longest = l.Length;
		width = longest * UIText.CharWidth * scale;
		height = lines.Length * UIText.LineHeight * scale;
	}

	// how far the anchor (xPos, yPos) sits from the box's top left, by alignment
	internal float AnchorX { get { return alignMode == UITextAlignMode.Right ? width : alignMode == UITextAlignMode.Center ? width / 2 : 0; } }
	internal float AnchorY { get { return verticalAlignMode == UITextVerticalAlignMode.Bottom ? height : verticalAlignMode == UITextVerticalAlignMode.Middle ? height / 2 : 0; } }

	internal Rect rect { get { return new Rect(xPos - AnchorX, yPos - AnchorY, width, height); } }
}

/// <summary>Places a text by fractions of the screen, measured from the named edges.</summary>
public static class UIPositionExtensions
{
	public static void positionFromTopLeft(this UITextInstance t, float percentFromTop, float percentFromLeft)
	{
		t.xPos = Screen.width * percentFromLeft + t.AnchorX;
		t.yPos = Screen.height * percentFromTop + t.AnchorY;
	}

	public static void positionFromTopRight(this UITextInstance t, float percentFromTop, float percentFromRight)
	{
		t.xPos = Screen.width * (1 - percentFromRight) - t.width + t.AnchorX;
		t.yPos = Screen.height * percentFromTop + t.AnchorY;
	}

	public static void positionFromBottomLeft(this UITextInstance t, float percentFromBottom, float percentFromLeft)
	{
		t.xPos = Screen.width * percentFromLeft + t.AnchorX;
		t.yPos = Screen.height * (1 - percentFromBottom) - t.height + t.AnchorY;
	}
}

/// <summary>A sprite of the atlas: position.x right, position.y negative going down.</summary>
public class UISprite
{
	// plain size of every sprite
	internal const float Size = 64f;
	internal UIToolkit manager;
	internal string name;
	public Vector3 position;
	public bool hidden;
	public float width { get { return Size; } }
	public float height { get { return Size; } }

	internal UISprite(string name, int xPos, int yPos)
	{
		this.name = name;
		position = new Vector3(xPos, -yPos, 0);
		manager = UIToolkit.firstToolkit;
		UIToolkit.sprites.Add(this);
	}

	internal Rect rect { get { return new Rect(position.x, -position.y, width, height); } }
}

public class UIStateSprite : UISprite
{
	UIStateSprite(string[] filenames, int xPos, int yPos) : base(filenames[0], xPos, yPos) { }

	/// <summary>Shows the first state's image.</summary>
	public static UIStateSprite create(string[] filenames, int xPos, int yPos)
	{
		return new UIStateSprite(filenames, xPos, yPos);
	}
}

public class UIButton : UISprite
{
	UIButton(string filename, int xPos, int yPos) : base(filename, xPos, yPos) { }

	/// <summary>Nothing touches it here, so it always shows the normal image.</summary>
	public static UIButton create(string filename, string highlightedFilename, int xPos, int yPos)
	{
		return new UIButton(filename, xPos, yPos);
	}
}
