using UnityEngine;
using static Const;

/// <summary>
/// Collectible dropped in battle; tapping it pays a reward, shows floating text and removes it.
/// </summary>
public class Drop : MonoBehaviour 
{

	[SerializeField] //fire this to the fx prefab we wish to spawn on pickup	
	Object destroyPrefab;
	[SerializeField]
	Object pickupTextPrefab;
	[SerializeField]
	AudioClip[] spawnSfx;
	public DropType dropType;
	
	AudioSource myAudio;
	float pitchRange = 0.2f;

	void Awake ()
	{
		myAudio = GetComponent<AudioSource>();
	}
	
	
	void OnEnable ()
	{
		// play a random clip with random pitch
		myAudio.pitch = Random.Range(1-pitchRange, 1+pitchRange);
		// Needs at least one clip in spawnSfx, or the index is out of range.
		myAudio.PlayOneShot(spawnSfx[Random.Range(0, spawnSfx.Length)]);
	}	
	
	void OnDisable ()
	{
		// The spawner may already be gone during scene teardown, so it is checked before
		// unregistering.
		if(DropSpawner.Instance)
		{
			DropSpawner.Instance.Unregister(this);
		}
	}

	public void Pickup ()
	{
		//spawn the fx that we want (can use pooling here)
		Instantiate(destroyPrefab, transform.position, Quaternion.identity);
		
		string pickupText;
		
		//take some kind of reward based on the drop type
		switch(dropType)
		{

		case DropType.Coinx50:

			pickupText = "+50 " + LocalizationMgr.Instance.GetTextValue("Common.Coins");
			// Rewards are only credited when GlobalVars exists; the text still shows.
			if(GlobalVars.Instance)
			{
				GlobalVars.Instance.CreditBalance(CurrencyType.Coins, 50);
			}
			break;
		    
		case DropType.Diamondx1:

			pickupText = "+1 " + LocalizationMgr.Instance.GetTextValue("Common.Diamond");
			if(GlobalVars.Instance)
			{
				GlobalVars.Instance.CreditBalance(CurrencyType.Diamonds, 1);
			}
			break;
		case DropType.Energyx1:

			pickupText = "+1 " + LocalizationMgr.Instance.GetTextValue("Common.Energy");
			if(GlobalVars.Instance)
			{
				GlobalVars.Instance.AddBars(1);
			}
			break;

		default:

			pickupText = "unkown";
			Debug.LogError("dropType " + dropType.ToString() + " not implemented");
		    break;
		}
		// The text prefab must carry both UILabelSlideUp and UILabel.
		GameObject pickupTextGO = Instantiate(pickupTextPrefab) as GameObject;
		// Setting the position also enables the label, which was hidden in its OnEnable.
		pickupTextGO.GetComponent<UILabelSlideUp>().OverridenPos = transform.position;
		pickupTextGO.name = "pickupTextFx";
		pickupTextGO.GetComponent<UILabel>().text = pickupText;

		
		// destroy the drop from world
		DestroyImmediate(gameObject); //this will unregister in OnDisable
	}
}
