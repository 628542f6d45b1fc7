// Stand-in for Unity's PlayerPrefs (UnityEngine): kept in memory, written to a plain file under persistentDataPath on Save.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath ?? ".", "PlayerPrefs.txt"); } }

		// read back lazily, so a reset (restart) sees what was saved
		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, string>();
				if (!File.Exists(FilePath)) return prefs;
				foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
				{
					string[] p = line.Split('\t');
					if (p.Length != 3) continue;
					prefs[Unescape(p[1])] = Unescape(p[2]);
				}
				return prefs;
			}
		}

		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; }

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Prefs.TryGetValue(key, out v) ? v : defaultValue; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

		// one line a key: s (a string), the key and the value, tab-separated
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> p in Prefs)
				sb.Append("s\t").Append(Escape(p.Key)).Append('\t').Append(Escape(p.Value)).Append('\n');
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
		}

		internal static void Forget() { prefs = null; }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
