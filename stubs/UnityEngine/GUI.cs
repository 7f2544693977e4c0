// Stand-in for the engine (UnityEngine): IMGUI. Nothing is drawn: GUI.Label and GUI.Button texts are recorded
// in Host.GuiLabels, and GUI.Button returns true once when the host clicked its place in that list (Host.ClickLabel).
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyle() { }

		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
	}

	public static class GUI
	{
		internal static int s_pendingClick = -1;

		public static Color contentColor { get; set; } = Color.white;

		public static void Label(Rect position, string text) { Host.GuiLabels.Add(text ?? ""); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.GuiLabels.Add(text ?? ""); }

		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Host.GuiLabels.Add(text ?? "");
			if (s_pendingClick != Host.GuiLabels.Count - 1) { return false; }
			s_pendingClick = -1;
			return true;
		}

		internal static void BeginPass()
		{
			Host.GuiLabels.Clear();
			contentColor = Color.white;
		}

		internal static void EndPass() { s_pendingClick = -1; }

		internal static void Reset()
		{
			s_pendingClick = -1;
			BeginPass();
		}
	}
}
