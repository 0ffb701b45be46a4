// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; the host lists each frame's
// buttons and clicks one by its label (GUI.Button answers true once).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static List<string> drawing = new List<string>();
		static List<string> drawn = new List<string>();
		static string clicked;

		/// <summary>The labels of the buttons drawn in the last frame.</summary>
		public static IList<string> Buttons { get { return drawn.AsReadOnly(); } }

		/// <summary>Clicks the button with that label the next time it is drawn.</summary>
		public static void Click(string label) { clicked = label; }

		public static bool Button(Rect position, string text)
		{
			drawing.Add(text);
			if (clicked != text) return false;
			clicked = null;
			return true;
		}

		internal static void BeginFrame() { drawing = new List<string>(); }
		internal static void EndFrame() { drawn = drawing; }
		internal static void Reset() { drawing = new List<string>(); drawn = new List<string>(); clicked = null; }
	}

	public enum FontStyle { Italic, BoldAndItalic }

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
	}
}
