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
		Escape, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha8, Alpha9, K, L, P, R, F2, F3, F4,
		Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad8, Keypad9, KeypadMinus, KeypadPlus,
		LeftArrow, RightArrow, LeftAlt
	}
}
