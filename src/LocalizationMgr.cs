/*
 * Chooses the game's language from the device's system language at startup. It exposes the shared
 * SmartLocalization LanguageManager through a static accessor that finds or creates the hosting
 * component on demand.
 */
using UnityEngine;
using System.Collections.Generic;
using SmartLocalization;

public class LocalizationMgr : MonoBehaviour
{

    private LanguageManager _languageManager;
    private static LanguageManager _instance;

    void Awake()
    {
        // The object survives scene loads, so the language chosen here holds for the whole
        // session.
        DontDestroyOnLoad(gameObject);
        _languageManager = LanguageManager.Instance;


        // Hook current language
        string systemLanguage = Application.systemLanguage.ToString();

        string eventName = "LocalizationMgr-Awake";
        Dictionary<string, string> eventParams = new Dictionary<string, string>();
        eventParams.Add("language", systemLanguage);
        // The raw system language name is logged as an analytics event before it is mapped to a
        // code.
        FlurryAnalytics.Instance().LogEvent(eventName, eventParams, false);

        // Each supported system language maps to a language code. Any language not listed, such as
        // Dutch, falls back to EN, the same code English uses.
        switch (Application.systemLanguage)
        {
            case SystemLanguage.English:
                _languageManager.ChangeLanguage("EN");
                break;
            case SystemLanguage.French:
                _languageManager.ChangeLanguage("FR");
                break;
            case SystemLanguage.Italian:
                _languageManager.ChangeLanguage("IT");
                break;
            case SystemLanguage.German:
                _languageManager.ChangeLanguage("DE");
                break;
            case SystemLanguage.Spanish:
                _languageManager.ChangeLanguage("ES");
                break;
            case SystemLanguage.Portuguese:
                _languageManager.ChangeLanguage("PT");
                break;
            case SystemLanguage.Japanese:
                _languageManager.ChangeLanguage("JA");
                break;
            case SystemLanguage.Chinese:
                _languageManager.ChangeLanguage("ZH-CHS");
                break;
            case SystemLanguage.Korean:
                _languageManager.ChangeLanguage("KO");
                break;
            case SystemLanguage.Russian:
                _languageManager.ChangeLanguage("RU");
                break;
            default:
                _languageManager.ChangeLanguage("EN");
                break;
        }

    }

    /// <summary>
    /// Returns the LanguageManager rather than this component. When no LocalizationMgr exists, one
    /// is created; AddComponent runs Awake immediately on the new active object, so
    /// _languageManager is set before it is read on the next step.
    /// </summary>
    public static LanguageManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Search for instance

                LocalizationMgr mgr = FindObjectOfType(typeof(LocalizationMgr)) as LocalizationMgr;

                if (!mgr)
                {
                    print("creating instance for LocalizationMgr");

                    GameObject go = new GameObject();
                    go.name = "_LocalizationMgr";
                    mgr = go.AddComponent<LocalizationMgr>();
                }
                _instance = mgr._languageManager;
            }
            return _instance;
        }
    }
}
