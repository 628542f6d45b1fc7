/*
 * Memoizes localized strings by key in front of the language manager, as a persistent singleton
 * that is created on first use if none is in the scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationCache : MonoBehaviour
{

    Dictionary<string, string> cachedTexts = new Dictionary<string, string>();
    private static LocalizationCache _instance;

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static LocalizationCache Instance
    {
        get
        {
            if (_instance == null)
            {
                // Search for instance
                _instance = FindObjectOfType(typeof(LocalizationCache)) as LocalizationCache;

                if (!_instance)
                {
                    print("creating instance for LocalizationCache");
                    GameObject go = new GameObject();
                    _instance = go.AddComponent<LocalizationCache>();
                    go.name = "_LocalizationCache";
                }
            }
            return _instance;
        }
    }


    // Use this for initialization
    void Start()
    {

    }

    public void CleanCache()
    {
        cachedTexts.Clear();
    }
    public string GetLocalizedText(string key)
    {
        if(cachedTexts.ContainsKey(key))
        {
            return cachedTexts[key];
        }

        // On a miss the text is fetched once and stored. Entries are never refreshed, so after a
        // language change the old text keeps coming back until CleanCache empties the dictionary.
        string res = LocalizationMgr.Instance.GetTextValue(key);
        cachedTexts.Add(key, res);

        return res;
    }
}
