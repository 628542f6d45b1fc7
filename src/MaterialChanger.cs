/*
 * ReskinInfo describes one purchasable skin and logs an error when its champion is read before
 * being set. MaterialChanger swaps the material in slot materialId of the fighter's skinned
 * renderers, except any tagged "Shield", to the chosen reskin. On enable it waits until GlobalVars
 * has loaded player prefs and then applies the equipped reskin. Choices are saved through
 * GlobalVars.SetEquippedReskin outside a match, or during one when this fighter is the game's
 * player. It can also swap that slot's shader between the normal and transparent ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public struct ReskinInfo
{
	/// <summary>
	/// Private fields of a serializable struct are not serialized, so every deserialized or default
	/// ReskinInfo starts unset until the setter runs.
	/// </summary>
	private bool _championIsSet;
	private Const.Champion _champion;
	public Const.Champion Champion
	{
		get
		{
			if(!_championIsSet)
			{
				// It still returns the default enum value after logging.
				Debug.LogError("champion is not set for "+name);
			}
			return _champion;
		}
		set
		{
			_champion = value;
			_championIsSet = true;
		}
	}
	public Material material;
	public Texture iconTexture;
	public int bonusCoins;
	public int bonusAttack;
	public int bonusDefense;
	public int bonusSpeed;
	public int priceCoins;
	public int priceDiamonds;
	public string name;//used for translation
}

/// <summary>
/// add this to Avatar/body, attach materials to materialChanger::materials in order of reskin
/// </summary>
[RequireComponent(typeof(Fighter))]
public class MaterialChanger : MonoBehaviour 
{
	[SerializeField]
	private int materialId;
	/// <summary>
	/// Collected once in Awake, so renderers added later keep their materials.
	/// </summary>
	private SkinnedMeshRenderer[] meshRenderers;
	public ReskinInfo[] reskins;
	private int currentReskinId;
	public int CurrentReskinId
	{
		get{ return currentReskinId;}
	}
	public ReskinInfo CurrentReskin
	{
		get{ return reskins[currentReskinId];}
	}
	private Fighter fighter;
	
	void Awake()
	{
		List<SkinnedMeshRenderer> allRenderers = GetComponentsInChildren<SkinnedMeshRenderer>().ToList();
		//for now, don't include shield
		meshRenderers = allRenderers.FindAll(i=>i.transform.tag != "Shield").ToArray();
		
		fighter = GetComponent<Fighter>();
		// Assigning through the array index changes the stored struct; a foreach copy would leave
		// reskins unchanged.
		for (int i = 0; i < reskins.Length; i++) 
		{
			reskins[i].Champion = fighter.champion;
		}
		
		// Shader.Find returns null when the shader is not included in the build.
		shaderNormal = Shader.Find("Mobile/Bumped Specular");
		shaderTransparent = Shader.Find("Transparent/VertexLit");
	}
	
	private bool bNeedsRefresh;
	
	void OnEnable()
	{
		// Applying is deferred to Update so the equipped reskin is read only after player prefs
		// have loaded.
		bNeedsRefresh = true;
	}
	
	void Update()
	{
		if(bNeedsRefresh && GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
		{
			Refresh();
		}
	}
	
	void Refresh()
	{
		bNeedsRefresh = false;
		ApplySelectedMaterial();
	}
	
	public void ApplySelectedMaterial()
	{
		if(!GlobalVars.Instance) return;
		
		// In a match only the game's player reads the equipped reskin, so an enemy keeps whatever
		// id it already had, 0 by default.
		if(!GlobalVars.Instance.OnGame() || Game.Instance.Player == fighter) 
		{
			currentReskinId = GlobalVars.Instance.GetEquippedReskin(this.fighter.champion);
		}
		UpdateMaterial();
	}
	
	public void ApplyMaterial(Material mat)
	{
		int i = 0;
		foreach(ReskinInfo reskin in reskins)
		{
			if(reskin.material == mat)
			{
				// The first reskin with that material wins; with no match the id is unchanged and
				// the current reskin is applied again.
				currentReskinId = i;
				break;
			}
			i++;
		}
		
		UpdateMaterial();
	}
	
	public void SetEquippedReskin()
	{
		GlobalVars.Instance.SetEquippedReskin(this.fighter.champion, currentReskinId);
	}

	public string NextMaterial()
	{
		// Wraps around: with 3 reskins, id 2 goes to 0.
		currentReskinId = (currentReskinId+1)%reskins.Length;
		return UpdateMaterial();
	}

	public string ApplyMaterialByReskinIcon(Texture iconTexture, int id, bool equip)
	{
		ReskinInfo reskin;
		bool bFound = GetReskinInfoByIcon(iconTexture, out reskin);

		if(bFound)
		{
			// The id comes from the caller rather than from the position of the matched reskin, so
			// the two can disagree.
			currentReskinId = id;
			foreach (SkinnedMeshRenderer smr in meshRenderers) 
			{
				// materials returns a new array of the renderer's material instances, so the slot
				// is replaced in that array and written back.
				Material[] mats = smr.materials;
				mats[materialId] = reskin.material;
				smr.materials = mats;
			}
			
			if(!GlobalVars.Instance.OnGame() || Game.Instance.Player == fighter) 
			{
				if(equip)
					GlobalVars.Instance.SetEquippedReskin(this.fighter.champion, currentReskinId);
			}
			
			return reskin.material.name;
		}
		
		// No reskin has that icon, and nothing was changed.
		return string.Empty;
	}
	
	private string UpdateMaterial()
	{
		if(!GlobalVars.Instance) return string.Empty;
		
		foreach (SkinnedMeshRenderer smr in meshRenderers) 
		{
			Material[] mats = smr.materials;
			mats[materialId] = reskins[currentReskinId].material;
			smr.materials = mats;
		}
		
		if(!GlobalVars.Instance.OnGame() || Game.Instance.Player == fighter) 
		{
			// Unlike ApplyMaterialByReskinIcon with equip false, every call through here saves the
			// choice whenever saving is allowed.
			GlobalVars.Instance.SetEquippedReskin(this.fighter.champion, currentReskinId);
		}
		return reskins[currentReskinId].material.name;
	}
	
	
	private Shader shaderNormal;
	private Shader shaderTransparent;
	
	public void SwitchToTransparent()
	{
		foreach(SkinnedMeshRenderer smr in meshRenderers) 
		{
			Material[] mats = smr.materials;
			// The array holds the renderer's own material instances, so the colour written after
			// assigning it back still reaches the renderer.
			mats[materialId].shader = shaderTransparent;
			smr.materials = mats;
			
			//force alpha while getting shader to work with alpha
			Color col = mats[materialId].color;
			col.a = 0.3f;
			mats[materialId].color = col;
		}
		
	}
	
	public void SwitchToOpaque(SkinnedMeshRenderer mrArg = null)
	{
		foreach(SkinnedMeshRenderer smr in meshRenderers) 
		{
			// A null argument switches every collected renderer; the 0.3 alpha set by
			// SwitchToTransparent is not restored.
			if(mrArg == null || mrArg == smr)
			{
				Material[] mats = smr.materials;
				mats[materialId].shader = shaderNormal;
				smr.materials = mats;
			}
		}
	}
	
	public bool GetReskinInfoByIcon(Texture iconTexture, out ReskinInfo outReskinInfo)
	{
		// When nothing matches, the caller gets false and a default ReskinInfo whose Champion logs
		// an error if read.
		outReskinInfo = new ReskinInfo();
		
		var bFound = false;	
		foreach (var reskin in reskins) 
		{
			if(reskin.iconTexture == iconTexture)
			{
				outReskinInfo = reskin;
				bFound = true;
				break;
			}
		}
		
		if(!bFound)
		{
			return false;
		}
		
		return true;
	}
	
	public Material GetRandomReskin()
	{
		
		// Any reskin may be chosen; the int overload of Random.Range excludes Length.
		return reskins[Random.Range(0, reskins.Length)].material;
	}
}
