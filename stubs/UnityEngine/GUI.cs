// Stand-in for the engine (UnityEngine): IMGUI. Nothing is drawn: GUI.Label and GUI.Button texts are recorded
// in Host.GuiLabels, and GUI.Button returns true once when the host clicked that text (Host.ClickLabel).
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyle() { }

		public GUIStyle(GUIStyle other)
		{
			alignment = other.alignment;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			wordWrap = other.wordWrap;
			normal.textColor = other.normal.textColor;
		}

		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public bool wordWrap { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle { alignment = TextAnchor.MiddleCenter };
		public GUIStyle box { get; set; } = new GUIStyle { alignment = TextAnchor.UpperCenter };
	}

	public static class GUI
	{
		internal static string s_pendingClick;

		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		public static void Label(Rect position, string text) { Host.GuiLabels.Add(text ?? ""); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.GuiLabels.Add(text ?? ""); }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Host.GuiLabels.Add(text ?? "");
			if (!enabled || s_pendingClick == null || s_pendingClick != text) { return false; }
			s_pendingClick = null;
			return true;
		}

		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }

		internal static void BeginPass()
		{
			Host.GuiLabels.Clear();
			color = backgroundColor = contentColor = Color.white;
			enabled = true;
		}

		internal static void EndPass() { s_pendingClick = null; }

		internal static void Reset()
		{
			s_pendingClick = null;
			skin = new GUISkin();
			BeginPass();
		}
	}
}
