/*
 * Shows one level at a time, loading each level's scene additively on first request and reusing
 * the loaded Level afterwards. OnEnable picks a level id, ShowLevel either activates a cached
 * Level or starts LoadLevelAsync, which registers the new Level in loadedLevelsList, and OnDisable
 * deactivates every cached level. The alreadyLoading flag keeps loads from overlapping, and
 * Instance points at the most recently awakened component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelSwitcherTest : MonoBehaviour
{
	private int currentLevelId = 0;
	public Const.LevelType[] levelTypes;
	private AsyncOperation async;
	public bool startWithRandomLevel = true;
	private bool alreadyLoading = false;
	
	private static LevelSwitcherTest _instance;
	
	public static LevelSwitcherTest Instance
	{
		get
		{
			return _instance;
		}
	}
	
	public List<Level> loadedLevelsList = new List<Level>();
	
	void Awake()
	{
		_instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnEnable()
	{
		// A load still running shows nothing new; OnDisable clears the flag, as deactivation stops
		// that load.
		if (alreadyLoading)
		{
			print("OnEnable> loading level, skip...");
			return;
		}
	
		if (startWithRandomLevel)
			currentLevelId = Random.Range(0, levelTypes.Length);
		
		ShowLevel((Const.LevelType)currentLevelId);
		
	}
	
	void OnDisable()
	{
		// Deactivation stops the load coroutine, so the next OnEnable loads again.
		alreadyLoading = false;
		HideAllLevels();
	}
	
	void HideAllLevels()
	{
		for (int i = 0; i < loadedLevelsList.Count; i++)
		{
			loadedLevelsList[i].gameObject.SetActive(false);
		}
	}
	
	void ShowLevel(Const.LevelType levelType)
	{
		// Find yields null when no cached Level has this type, which sends the request to the
		// async load.
		Level findLevel = loadedLevelsList.Find(i => i.levelType == levelType);
		if (findLevel)
		{
			ShowLoadedLevel(levelType);				
		}
		else
		{
			StartCoroutine(LoadLevelAsync(levelType));	
		}
	}
	
	void ShowLoadedLevel(Const.LevelType levelType)
	{
		Level findLevel = loadedLevelsList.Find(i => i.levelType == levelType);
		findLevel.gameObject.SetActive(true);
	}
	
		
	IEnumerator LoadLevelAsync(Const.LevelType levelType)
	{
		if (alreadyLoading)
		{
			print("LoadLevelAsync> loading level, skip...");
			yield break;
		}
		alreadyLoading = true;
		
        if (async != null && !async.isDone)
        {
            print("still processing AsyncOperation, skipping LoadLevelAsync...");
            alreadyLoading = false;
            yield break;
        }
		
		// The enum's numeric value doubles as the index into levelTypes, so the enum and the array
		// must stay in the same order.
		string lvlName = levelTypes[(int)levelType].ToString();
        async = Application.LoadLevelAdditiveAsync(lvlName);
        
        yield return async;
		
		string levelName = "level_" + levelType.ToString();
		// The loaded scene must contain an object named level_ plus the enum name in lower case,
		// with a Level component.
		GameObject go = GameObject.Find(levelName.ToLower());
		Level level = go.GetComponent<Level>();
		
		loadedLevelsList.Add(level);
		
		alreadyLoading = false;
	}
}
