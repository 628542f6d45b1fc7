// Stand-in for Unity's Input with Touch and KeyCode (UnityEngine): the device state that Engine sets; the device has no touch screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		internal static HashSet<string> buttons = new HashSet<string>(), buttonsDown = new HashSet<string>();
		internal static HashSet<int> mouse = new HashSet<int>(), mouseUp = new HashSet<int>();
		internal static Vector3 mousePos;

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		public static bool GetMouseButton(int button) { return mouse.Contains(button); }
		public static bool GetMouseButtonUp(int button) { return mouseUp.Contains(button); }
		public static Vector3 mousePosition { get { return mousePos; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new System.IndexOutOfRangeException(); }

		// pressed: held, and down for this frame; released: up for this frame (a null set is not kept)
		internal static void Set<T>(HashSet<T> held, HashSet<T> down, HashSet<T> up, T key, bool pressed)
		{
			if (pressed) { if (held.Add(key) && down != null) down.Add(key); }
			else if (held.Remove(key) && up != null) up.Add(key);
		}

		// the frame is over: "down" and "up" last one frame
		internal static void EndFrame()
		{
			keysDown.Clear(); buttonsDown.Clear(); mouseUp.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			keys.Clear(); buttons.Clear(); mouse.Clear();
			mousePos = Vector3.zero;
		}
	}

	public struct Touch
	{
		public Vector2 position { get { return Vector2.zero; } }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109, N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263, Keypad8 = 264, Keypad9 = 265,
		KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269, KeypadPlus = 270, KeypadEnter = 271,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}
}
