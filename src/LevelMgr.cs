/*
 * Keeps the levels that register themselves and shows one at a time. ShowLevel hides them all and
 * may pick a random index below levelTypes.Length. It casts that index to a LevelType, and
 * ActivateLevel turns on the first registered level of that type.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMgr : MonoBehaviour 
{
	// starts with a random level
	public bool startWithRandomLevel = true;

	// list of all loaded levels
	public List<Level> loadedLevelsList = new List<Level>();

	int currentLevelId;
	public Level CurrentLevel { get { return loadedLevelsList[currentLevelId]; } }

	public Const.LevelType[] levelTypes;


	public void RegisterLoadedLevel(Level loadedLevel)
	{
		// Each registered level is parented under this manager's transform.
		loadedLevel.gameObject.transform.parent = this.transform;
		loadedLevelsList.Add(loadedLevel);
	}
	
	void Awake()
	{
		_instance = this;
	}

	void Update()
	{
	}

	public void ShowLevel()
	{
		HideAllLevels();

		if(loadedLevelsList.Count == 0)
		{
			Debug.LogError("Could not find a loaded level...");
		}

		if(startWithRandomLevel)
			currentLevelId = Random.Range(0, levelTypes.Length);
		
		// Activation looks the level up by type, while CurrentLevel indexes loadedLevelsList by
		// this same currentLevelId.
		ActivateLevel((Const.LevelType)currentLevelId);
	}

	public void HideAllLevels()
	{
		for(int i = 0; i < loadedLevelsList.Count; i++)
		{
			if(loadedLevelsList[i] != null)
			loadedLevelsList[i].gameObject.SetActive(false);
		}
	}

	private void ActivateLevel(Const.LevelType levelType)
	{
		Level level = loadedLevelsList.Find(i => i.levelType == levelType);
		if(level != null)
		{
			level.gameObject.SetActive(true);
		}
		else{
			Debug.LogError("THIS SHOULD NOT HAPPEN... levels should be loaded first!");
		}
	}

	private static LevelMgr _instance;
	public static LevelMgr Instance { get { return _instance; } }
}
