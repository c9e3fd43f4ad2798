// Stands in for Unity's engine (UnityEngine): Input (keys and mouse) and KeyCode, fed by the host
// through Engine.PressKey and Engine.SetMouse.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { Escape }

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysNext = new HashSet<KeyCode>();
		static readonly bool[] held = new bool[3], downNow = new bool[3], upNow = new bool[3], downNext = new bool[3], upNext = new bool[3];

		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return held[button] || downNow[button]; }
		public static bool GetMouseButtonDown(int button) { return downNow[button]; }
		public static bool GetMouseButtonUp(int button) { return upNow[button]; }

		internal static void PressKey(KeyCode key) { keysNext.Add(key); }
		internal static void SetMouse(int button, bool down, Vector3 position)
		{
			mousePosition = position;
			if (down && !held[button]) downNext[button] = true;
			if (!down && held[button]) upNext[button] = true;
			held[button] = down;
		}
		internal static void BeginFrame()
		{
			keysDown.UnionWith(keysNext); keysNext.Clear();
			for (int i = 0; i < 3; i++) { downNow[i] = downNext[i]; upNow[i] = upNext[i]; downNext[i] = upNext[i] = false; }
		}
		internal static void EndFrame()
		{
			keysDown.Clear();
			for (int i = 0; i < 3; i++) downNow[i] = upNow[i] = false;
		}
		internal static void Clear()
		{
			EndFrame(); keysNext.Clear(); mousePosition = Vector3.zero;
			for (int i = 0; i < 3; i++) held[i] = downNext[i] = upNext[i] = false;
		}
	}

	public static partial class Engine
	{
		// GetKeyDown answers true for this key in the next frame.
		public static void PressKey(KeyCode key) { Input.PressKey(key); }
		// Moves the mouse and presses or releases a button; GetMouseButtonDown/Up follow in the next frame.
		public static void SetMouse(int button, bool down, Vector3 position) { Input.SetMouse(button, down, position); }
	}
}
