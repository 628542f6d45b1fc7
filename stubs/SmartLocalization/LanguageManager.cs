// Stand-in for SmartLocalization's LanguageManager (SmartLocalization): texts from Localization/<code>.txt beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		public const string DefaultLanguage = "EN";

		public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguage);
		public event ChangeLanguageEventHandler OnChangeLanguage;

		static LanguageManager instance;
		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
					instance.Load(DefaultLanguage);
				}
				return instance;
			}
		}

		Dictionary<string, string> texts = new Dictionary<string, string>();
		HashSet<string> reportedKeys = new HashSet<string>();

		string loadedLanguage;
		public string LoadedLanguage { get { return loadedLanguage; } }

		public void ChangeLanguage(string languageCode)
		{
			Load(languageCode);
			if (OnChangeLanguage == null)
				return;
			foreach (ChangeLanguageEventHandler handler in OnChangeLanguage.GetInvocationList())
			{
				// A listener whose object was destroyed without unsubscribing is dropped.
				UnityEngine.Object target = handler.Target as UnityEngine.Object;
				if ((object)target != null && target == null)
				{
					OnChangeLanguage -= handler;
					continue;
				}
				handler(this);
			}
		}

		public string GetTextValue(string key)
		{
			string value;
			if (key != null && texts.TryGetValue(key, out value))
				return value;
			if (key != null && reportedKeys.Add(key))
				Debug.LogWarning("SmartLocalization: no text for key '" + key + "' in " + loadedLanguage);
			return key;
		}

		public static string FilePath(string languageCode)
		{
			return Path.Combine(AppContext.BaseDirectory, "Localization", languageCode.ToLowerInvariant() + ".txt");
		}

		// A language without a file keeps its code but shows the English texts.
		void Load(string languageCode)
		{
			string path = FilePath(languageCode);
			if (!File.Exists(path))
			{
				Debug.Log("SmartLocalization: no texts for language " + languageCode + " (" + path + "), using " + DefaultLanguage);
				path = FilePath(DefaultLanguage);
			}
			texts = File.Exists(path) ? Parse(File.ReadAllLines(path)) : new Dictionary<string, string>();
			if (texts.Count == 0)
				Debug.LogError("SmartLocalization: no texts found at " + path);
			reportedKeys.Clear();
			loadedLanguage = languageCode;
		}

		// One "key=value" a line; the two characters \n in a value become a line break; blank and # lines are skipped.
		static Dictionary<string, string> Parse(string[] lines)
		{
			Dictionary<string, string> result = new Dictionary<string, string>();
			foreach (string raw in lines)
			{
				string line = raw.TrimEnd('\r');
				int eq = line.IndexOf('=');
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#") || eq <= 0)
					continue;
				result[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace("\\n", "\n");
			}
			return result;
		}
	}
}
