// Stand-in for Unity's Application and SystemLanguage (UnityEngine): levels are recorded, not loaded.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		class LevelLoad : AsyncOperation { public int index; public string name; public bool additive, sync; public int frame; }

		static List<string> levels = new List<string>();
		static List<LevelLoad> loads = new List<LevelLoad>();
		static int level;
		static string levelName = "";

		public static string persistentDataPath { get; internal set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-stand-in");
		public static SystemLanguage systemLanguage { get; set; }
		public static int loadedLevel { get { return level; } }
		public static string loadedLevelName { get { return levelName; } }

		public static string LastOpenedURL { get; private set; }

		public static void OpenURL(string url)
		{
			LastOpenedURL = url;
			Debug.Log("Application.OpenURL: " + url);
		}

		/// <summary>
		/// Unlike a Unity player, which exits, this only sends OnApplicationQuit to awoken
		/// components and saves PlayerPrefs.
		/// </summary>
		public static void Quit()
		{
			foreach (Component c in Object.components.ToArray())
				if (!c.destroyed && c.awoken) Component.Call(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void LoadLevel(int index) { Load(index, null, false, true); }
		public static void LoadLevel(string name) { Load(-1, name, false, true); }
		public static void LoadLevelAdditive(int index) { Load(index, null, true, true); }
		public static void LoadLevelAdditive(string name) { Load(-1, name, true, true); }
		public static AsyncOperation LoadLevelAsync(int index) { return Load(index, null, false, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Load(-1, name, false, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { return Load(index, null, true, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Load(-1, name, true, false); }

		// scenes are known by the order they are first asked for (index 0: the start scene)
		static AsyncOperation Load(int index, string name, bool additive, bool sync)
		{
			if (levels.Count == 0) levels.Add("");
			if (name != null)
			{
				// Unity finds the scene in its build settings and rejects unknown names; here an
				// unknown name gets the next free index.
				index = levels.IndexOf(name);
				if (index < 0) { index = levels.Count; levels.Add(name); }
			}
			else
			{
				while (levels.Count <= index) levels.Add("");
				name = levels[index];
			}
			LevelLoad op = new LevelLoad();
			op.index = index;
			op.name = name;
			op.additive = additive;
			op.sync = sync;
			op.frame = Time.frameCount;
			loads.Add(op);
			return op;
		}

		// end of frame: a sync load happens now, an async one on a later frame
		internal static void RunLoads()
		{
			foreach (LevelLoad op in loads.ToArray())
			{
				if (!op.sync && op.frame >= Time.frameCount) continue;
				loads.Remove(op);
				if (!op.additive)
					foreach (GameObject go in Object.gameObjects.ToArray())
						if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad && go.hideFlags != HideFlags.HideAndDontSave)
							Object.DestroyNow(go);
				level = op.index;
				levelName = op.name;
				op.prog = 1f;
				op.done = true;
			}
		}

		internal static void Clear(string dataPath)
		{
			if (!string.IsNullOrEmpty(dataPath)) persistentDataPath = dataPath;
			systemLanguage = SystemLanguage.English;
			levels.Clear();
			loads.Clear();
			level = 0;
			levelName = "";
			LastOpenedURL = null;
		}
	}

	/// <summary>
	/// Unity's enum has more languages and does not start at English; here English is 0.
	/// </summary>
	public enum SystemLanguage { English, French, Italian, German, Spanish, Portuguese, Japanese, Chinese, Korean, Russian }
}
