// Not a Unity API: the host's hook into the engine stand-in - it plays the device and the player loop.
using System.IO;

namespace UnityEngine
{
	public static class Engine
	{
		// destroys the whole world and starts afresh, as a restart of the app with this save folder
		public static void Reset(string persistentDataPath)
		{
			// OnDestroy may make new objects (lazy singletons): destroy until none is left
			for (int round = 0; round < 10 && Object.gameObjects.Exists(g => !g.destroyed); round++)
				foreach (GameObject go in Object.gameObjects.ToArray())
					if (!go.destroyed && go.transform.parent == null) Object.DestroyNow(go);
			foreach (GameObject go in Object.gameObjects) go.destroyed = true;
			foreach (Component c in Object.components) c.destroyed = true;
			Object.gameObjects.Clear();
			Object.components.Clear();
			Object.pendingDestroy.Clear();
			MonoBehaviour.running.Clear();
			MonoBehaviour.invokes.Clear();
			Time.Clear();
			Input.Clear();
			GUIUtility.hotControl = 0;
			AudioListener.volume = 1f;
			SetScreen(1280, 720);
			if (!string.IsNullOrEmpty(persistentDataPath)) Directory.CreateDirectory(persistentDataPath);
			Application.Clear(persistentDataPath);
			PlayerPrefs.Forget();
		}

		// one frame of Unity's player loop
		public static void Step(float deltaTime)
		{
			Time.Advance(deltaTime);
			MonoBehaviour.frameStart = MonoBehaviour.serial;
			Object.gameObjects.RemoveAll(g => g.destroyed);
			Object.components.RemoveAll(c => c.destroyed);
			for (bool more = true; more; )
			{
				more = false;
				foreach (Component c in Object.components.ToArray())
					if (!c.destroyed && c.live && !c.started) { c.started = true; more = true; Component.Call(c, "Start"); }
			}
			Each("FixedUpdate");
			Each("Update");
			MonoBehaviour.RunCoroutines(false);
			MonoBehaviour.RunInvokes();
			Each("LateUpdate");
			Object.RunPendingDestroys();
			MonoBehaviour.RunCoroutines(true);
			Object.RunPendingDestroys();
			Application.RunLoads();
			Input.EndFrame();
		}

		static void Each(string message)
		{
			foreach (Component c in Object.components.ToArray())
				if (!c.destroyed && c.live && c.started) Component.Call(c, message);
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			for (float t = 0f; t < seconds - dt * 0.001f; t += dt) Step(dt);
		}

		public static void SetKey(KeyCode key, bool pressed) { Input.Set(Input.keys, Input.keysDown, null, key, pressed); }
		public static void SetButton(string buttonName, bool pressed) { Input.Set(Input.buttons, Input.buttonsDown, null, buttonName, pressed); }
		public static void SetMouseButton(int button, bool pressed) { Input.Set(Input.mouse, null, Input.mouseUp, button, pressed); }
		public static void SetMousePosition(Vector3 position) { Input.mousePos = position; }
		public static void SetScreen(int width, int height) { Screen.w = width; Screen.h = height; }

		// what NGUI's UICamera does on a tap of the object
		public static void Click(GameObject go) { go.Send("OnClick", null, false, false); }
		public static void Press(GameObject go, bool pressed) { go.Send("OnPress", pressed, true, false); }
	}
}
