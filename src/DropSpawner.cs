using UnityEngine;
using System.Collections.Generic;
using static Const;

/// <summary>
/// Spawns drops at the enemy, tracks the live ones and picks up the drop under a tap each frame.
/// </summary>
public class DropSpawner : MonoBehaviour 
{
	[SerializeField] //fire this to our drop prefab that we would like to spawn
	Object[] dropPrefab = new Object[System.Enum.GetValues(typeof(DropType)).Length];
	
	//setting up forces for object, so it gets spread randomly
	[Header("Range for force which spreads the drop horizontally")]
	public Vector2 forceXRange = new Vector2(2,5);
	[Header("Range for force which spreads the drop vertically")]
	public Vector2 forceYRange = new Vector2(4,8);
	
	[SerializeField] float height = 0; //when we spawan the drop get into this distance from the player on Y
	
	List<Drop> dropsList = new List<Drop>(); //here we will maintain a list of our live drops.
	
	/// <summary>
	/// False while DestroyAllDrops runs, so drops disabled by it do not change the list being
	/// looped over.
	/// </summary>
	bool bAllowUnregister;


	static DropSpawner _instance;
	public static DropSpawner Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType(typeof(DropSpawner)) as DropSpawner;
			}
			
			return _instance;
		}
	}
	
	void Awake ()
	{
		_instance = this;
	}
	
	void OnEnable ()
	{
		bAllowUnregister = true;
	}
	
	void OnDisable ()
	{
		// Clears every live drop whenever the spawner is disabled.
		DestroyAllDrops();
	}
	
	public void DestroyAllDrops ()
	{
		bAllowUnregister = false; //prevents from Unregister being called while we are destroying them
		
		// destroy all our drops from the scene
		for(int i = 0; i < dropsList.Count; i++)
		{
			Destroy(dropsList[i].gameObject);
		}
		
		dropsList.Clear(); //empties the list
		
		bAllowUnregister = true;
	}
	
	public void Unregister (Drop drop)
	{
		//called from inside each drop item when it is destroyed. keeps updated list of drops.
		
		if(bAllowUnregister)
		{
			dropsList.Remove(drop);	
		}
	}

	void Update ()
	{
		Drop tappedDrop;
		// At most one drop is picked up per frame.
		if(TapOver(out tappedDrop))
		{
			tappedDrop.Pickup();
		}
	}

	bool TapOver(out Drop tappedDrop)
	{
		tappedDrop = null;
		bool bTap = Input.GetButtonDown("Fire1");
		// Any active touch counts every frame, not only its first frame.
		bool bTouch = Input.touchCount > 0;
		if(bTap || bTouch)
		{
			Vector3 pos = Input.mousePosition;
			// A touch position takes priority over the mouse position.
			if(Input.touchCount > 0)
			{
				pos = Input.GetTouch(0).position;
			}

			Ray ray = Camera.main.ScreenPointToRay(pos);
			RaycastHit[] hits = Physics.RaycastAll(ray);
			if(hits.Length > 0)
			{
				for(int i = 0; i < hits.Length; ++i)
				{
					// The first hit tagged Drop wins; the Drop script may sit on a parent of the
					// collider.
					if(hits[i].collider.tag == "Drop")
					{
						tappedDrop = hits[i].transform.GetComponentInParent<Drop>();
						HudListener.Instance.ResetTapTimes();
						return true;
					}
				}
			}
			// Before round 4, mouse taps that hit no drop are passed on for the over-tapping
			// check.
			if( bTap && GlobalVars.Instance && GlobalVars.Instance.RoundId < (int)RoundId.R03_Round4)
			{
				HudListener.Instance.CheckOverTapping();
			}
			return false;
		}
		return false;
	}


	/// <summary>
	/// Logs the spawn with the player's currency state, then throws a drop from the enemy in a
	/// random spread.
	/// </summary>
	public void Spawn(DropType dropType)
	{
		if(GlobalVars.Instance)
		{
			string evName = "Game-SpawnDrop";
			Dictionary<string,string> evParameters = new Dictionary<string, string>();
			evParameters.Add("DropType", dropType.ToString());
			evParameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
			evParameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
			evParameters.Add("NumDiamonds", GlobalVars.Instance.GetCurrency(CurrencyType.Diamonds).ToString());
			evParameters.Add("NumCoins", GlobalVars.Instance.GetCurrency(CurrencyType.Coins).ToString());
			evParameters.Add("NumEnergy", GlobalVars.Instance.EnergyBarsCount.ToString());
			evParameters.Add("SelectedPlayer", GlobalVars.Instance.SelectedTBData.champion.ToString());
			FlurryAnalytics.Instance().LogEvent(evName, evParameters, false);
		}

		//once HIT spawn a new drop giving the correct distance to our player for the reward i.e lower position  
		Vector3 pos = Game.Instance.Enemy.transform.position; 
		pos.y += height; //adjusts height so the drop appears in midair and not on the floor.
		
		// create new drop
		Quaternion rotation = Game.Instance.Enemy.transform.rotation;
		// Turns the drop 90 degrees around Y relative to the enemy's facing.
		rotation *= Quaternion.Euler(0f,90,0f);
		GameObject drop =	Instantiate(dropPrefab[(int)dropType], pos, rotation) as GameObject;
		
		//apply Force to the drop
		Vector3 strechToCenter = LevelMgr.Instance.CurrentLevel.CombatVector;
		// Vector that lies across the combat line, used to push the drop sideways a fixed amount.
		Vector3 byDefaultUp = Vector3.Cross(strechToCenter, Vector3.up);
		
		Vector3 finalForce = strechToCenter * Random.Range(forceXRange.x, forceXRange.y);
		
		// insideUnitCircle.x lies in -1..1, so the vertical push can also be downward.
		finalForce += Random.insideUnitCircle.x * Vector3.up * Random.Range(forceYRange.x, forceYRange.y);

		finalForce -= byDefaultUp * 1.0f;

        // The prefab must carry a Rigidbody and a Drop.
        drop.GetComponent<Rigidbody>().AddForce(finalForce, ForceMode.Impulse);		
		
		//keep defensive list
		dropsList.Add(drop.GetComponent<Drop>());

		//move the drop into the KeepDistance child which holds enemy collider
		//and child Enemy, in order to keep drop in their childrenship.
		drop.transform.parent = KeepDistance.Instance.transform;
	}
}
