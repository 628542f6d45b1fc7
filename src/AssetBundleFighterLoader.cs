using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the fighters once for the session and keeps them, inactive, under itself; LoadFighters takes
/// this list instead of its own prefabs while a loader exists (and clones it when set to duplicate).
/// Persists across scenes; a second copy removes itself.
/// </summary>
public class AssetBundleFighterLoader : MonoBehaviour
{
	[SerializeField]
	private List<Object> fighterPrefabs = new List<Object>();

	public List<GameObject> fighters = new List<GameObject>();

	private static AssetBundleFighterLoader _instance;
	public static AssetBundleFighterLoader Instance { get { return _instance; } }

	void Awake()
	{
		if (_instance != null && _instance != this)
		{
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);

		LoadAll();
	}

	private void LoadAll()
	{
		for (int i = 0; i < fighterPrefabs.Count; i++)
		{
			GameObject fighter = Instantiate(fighterPrefabs[i]) as GameObject;
			fighter.name = fighterPrefabs[i].name;
			fighter.SetActive(false);
			fighter.transform.parent = transform;
			fighters.Add(fighter);
		}
	}
}
