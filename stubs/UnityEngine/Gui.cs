// Stands in for Unity's engine (UnityEngine): the immediate-mode GUI used in OnGUI. Nothing is
// drawn: labels and buttons are recorded for the host's screen (Engine.GUILabels), and a button
// answers true in the frame after the host clicks its label (Engine.ClickGUI).
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public int fontSize;
		public RectOffset margin = new RectOffset();
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle button = new GUIStyle();
		public GUIStyle box = new GUIStyle();
	}

	public class GUILayoutOption { }

	public static class GUI
	{
		static GUISkin defaultSkin = new GUISkin();
		static GUISkin current;

		public static GUISkin skin
		{
			get { return current != null ? current : defaultSkin; }
			set { current = value; }
		}
	}

	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }

		public static void Label(string text, params GUILayoutOption[] options) { Engine.DrawGUI(text); }

		public static bool Button(string text, params GUILayoutOption[] options) { return Engine.DrawGUI(text); }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
	}
}

namespace UnityEngine
{
	public static partial class Engine
	{
		static List<string> drawnLabels = new List<string>();
		static int drawnFrame = -1;
		static List<string> clickedLabels = new List<string>();
		static int clickFrame = -1;

		// The labels and buttons that OnGUI drew in the last frame.
		public static List<string> GUILabels
		{
			get { return drawnFrame == Time.frameCount ? drawnLabels : new List<string>(); }
		}

		// The GUILayout.Button with this label answers true in the next frame.
		public static void ClickGUI(string label)
		{
			if (clickFrame != Time.frameCount + 1) clickedLabels.Clear();
			clickedLabels.Add(label);
			clickFrame = Time.frameCount + 1;
		}

		internal static bool DrawGUI(string text)
		{
			if (drawnFrame != Time.frameCount)
			{
				drawnLabels = new List<string>();
				drawnFrame = Time.frameCount;
			}
			drawnLabels.Add(text);
			return clickFrame == Time.frameCount && clickedLabels.Contains(text);
		}
	}
}
