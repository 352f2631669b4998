// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin): draws nothing. What a frame's
// OnGUI lays out is kept in Host.GuiLines, and GUILayout.Button returns true for the button the host pressed.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Layout calls read no style, skin, color or option, and GUI.DrawTexture draws nothing, unlike
	/// Unity, which draws with them.
	/// </summary>
	public class Font : Object { }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public RectOffset padding = new RectOffset();
		public RectOffset margin = new RectOffset();
		public Vector2 contentOffset;
		public bool wordWrap;
		public TextAnchor alignment;
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle;
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
			onNormal = new GUIStyleState { background = other.onNormal.background, textColor = other.onNormal.textColor };
			border = other.border; padding = other.padding; margin = other.margin;
			contentOffset = other.contentOffset; wordWrap = other.wordWrap; alignment = other.alignment;
		}
	}

	public class GUISkin : Object
	{
		public Font font = new Font();
		public GUIStyle window = new GUIStyle();
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle box = new GUIStyle();
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		// Lays the window's content out (the function runs) and returns the window sized to it.
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options)
		{
			int before = Host.GuiLines.Count;
			Host.GuiLines.Add("[window " + id + "] " + text);
			func(id);
			int lines = Host.GuiLines.Count - before;
			// The size is fixed, unlike Unity's measured layout. It is 300 wide and 40 per line
			// the window added, title included, so a title and two labels make 3 lines and a
			// height of 120.
			screenRect.width = 300;
			screenRect.height = 40 * lines;
			return screenRect;
		}
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Host.GuiLines.Add(text); }
		public static void Label(string text, params GUILayoutOption[] options) { Host.GuiLines.Add(text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Host.GuiLines.Add("[" + text + "]");
			if (Host.pressedButton != text) return false;
			Host.pressedButton = null;
			return true;
		}
		public static bool Button(string text, params GUILayoutOption[] options) { return Button(text, null, options); }
	}
}
