/*
 * Fills this object with fighters once, on Awake when persistent and on each OnEnable otherwise,
 * taking them from the bundle loader's list if that loader exists or else instantiating
 * fighterPrefabs. Each fighter is then optionally marked as an enemy, activated, parented here at
 * the local origin, rotated to angle and given its reskin materials. Non-persistent loaders
 * destroy their fighters on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadFighters : MonoBehaviour 
{
	[SerializeField]
	private bool duplicate;
	[SerializeField]
	private bool isEnemy;
	[SerializeField]
	private Vector3 angle;
	[SerializeField]
	private bool isMenuFighter;
	
	[SerializeField]
	private List<Object> fighterPrefabs = new List<Object>();
	private List<GameObject> loadedFightersGOList = new List<GameObject>();
	
	public bool persistent = true;
	
	public List<GameObject> LoadedFightersGOList
	{
		get{ return loadedFightersGOList;}
	}
	
	void Awake()
	{
		if(persistent) LoadAll();
	}
	
	void OnEnable()
	{
		if(!persistent) LoadAll();
	}
	
	void OnDisable()
	{
		if(!persistent) DestroyAll();
	}
	
	private void LoadAll()
	{
		// The no-argument GetComponentsInChildren counts only active fighters on this object or
		// below it, so inactive ones do not stop a load.
		if(GetComponentsInChildren<Fighter>().Length > 0)
		{
			print(GetComponentsInChildren<Fighter>().Length+" fighters already loaded, skipping LoadFighters::LoadAll");
			return;
		}

		//load
		if(AssetBundleFighterLoader.Instance)
		{
			// The bundle loader's list is used as-is, so these objects are shared with it; when
			// duplicate is set a copy is taken instead, and the clones made below replace them in it.
			loadedFightersGOList = duplicate ? new List<GameObject>(AssetBundleFighterLoader.Instance.fighters) : AssetBundleFighterLoader.Instance.fighters;
		}else
		{
			for (int i = 0; i < fighterPrefabs.Count;i++) 
			{
				GameObject fighter = Instantiate(fighterPrefabs[i]) as GameObject;
				fighter.name = fighterPrefabs[i].name;
				// isMenuFighter is written only on fighters instantiated here, not on fighters
				// from the bundle loader.
				fighter.GetComponent<Fighter>().isMenuFighter = isMenuFighter;
				loadedFightersGOList.Add(fighter);
			}

			// Fresh prefab instances already belong to this loader, so the clone pass is turned
			// off, and the flag stays false for later calls on this component.
			duplicate = false;
		}
		
		//clone and set parents
		for (int i = 0; i < loadedFightersGOList.Count; i++) 
		{
			GameObject fighterGO = loadedFightersGOList[i];
			
			if(duplicate) 
			{
				fighterGO = Instantiate(loadedFightersGOList[i]) as GameObject;
				fighterGO.name = loadedFightersGOList[i].name;
				// The clone replaces the source in the list, so DestroyAll destroys the clones and
				// leaves the loader's originals alone.
				loadedFightersGOList[i] = fighterGO;
			}
			
			if (isEnemy) 
			{
				fighterGO.tag = "Enemy";
				Utils.ChangeLayersRecursively(fighterGO.transform, "Enemy");
			}
			
			fighterGO.SetActive(true);
			fighterGO.transform.parent = transform;
			fighterGO.transform.localPosition = Vector3.zero;
			// eulerAngles sets world rotation, so angle applies no matter how this object is
			// rotated.
			fighterGO.transform.eulerAngles = angle;
			
			//switch material
			Fighter fighter = fighterGO.GetComponent<Fighter>();
			MaterialChanger mc = fighterGO.GetComponent<MaterialChanger>();
			if(mc && MaterialDefinitionsLoader.Instance) 
			{
				for (int j = 0; j < mc.reskins.Length; j++) 
				{
					// Reskin slot j takes the definition for this fighter's champion whose id
					// equals j; slot 2 uses the entry with id 2.
					MaterialDefinitionInfo info = MaterialDefinitionsLoader.Instance.infos.Find(
						x => x.champion == fighter.champion	&& x.id == j
					);

					mc.reskins[j].material = info.mat;
				}
			}
		}
	}
	
	private void DestroyAll()
	{
		for (int i = 0; i < loadedFightersGOList.Count; i++) 
		{
			Destroy(loadedFightersGOList[i]);
		}
		
		// When the list is the loader's shared list, clearing it here empties the loader's list as
		// well.
		loadedFightersGOList.Clear();
	}
}
