/*
 * Singleton that, in Awake, clears its grid and adds one supply prefab per SupplyInfo entry with
 * that entry's type and level. It then resets the scroll view and repositions the grid. It also
 * holds the per-type textures that UISupply looks up.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISuppliesFiller : MonoBehaviour
{
	//REFERENCES
	public Object supplyPrefab;

	UIGrid _uiGrid;
	UIScrollView _scrollView;

	private static UISuppliesFiller _instance;
	public static UISuppliesFiller Instance
	{
		get
		{
			return _instance;
		}
	}
	/// <summary>
	/// One texture slot per SupplyTypes value, indexed by the enum's integer.
	/// </summary>
	public Texture[] suppliesTextures = new Texture[System.Enum.GetValues(typeof(Const.SupplyTypes)).Length];
	
	public List<SupplyInfo> supplyInfoList = new List<SupplyInfo>();
	
	
	void Awake()
	{
		_instance = this;
		_uiGrid = GetComponentInChildren<UIGrid>();
		
		foreach (var child in _uiGrid.GetChildList()) {
			// DestroyImmediate removes the existing children at once, so they are gone before the
			// new items are added and laid out.
			DestroyImmediate(child.gameObject);
		}
		_scrollView = GetComponent<UIScrollView>();
		
		FillInGrid();
	}
	
	void FillInGrid()
	{
		for (int i = 0; i < supplyInfoList.Count; i++) {
			var nGO = NGUITools.AddChild(_uiGrid.gameObject, supplyPrefab as GameObject);
			var uiSupply = nGO.GetComponent<UISupply>();
			uiSupply.SupplyType = supplyInfoList[i].type;
			uiSupply.SupplyLevel = supplyInfoList[i].level;
		}	
		_scrollView.ResetPosition();
		_uiGrid.Reposition();
	}
}


[System.Serializable]
public class SupplyInfo
{
	public Const.SupplyTypes type;
	public int level;
}
