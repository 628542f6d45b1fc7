/*
 * Displays a supply's texture and level. Setting either property marks it dirty, and the next
 * Update redraws from UISuppliesFiller's texture table, so setting both in one frame costs one
 * redraw.
 */
using UnityEngine;

public class UISupply : MonoBehaviour
{
	public UITexture _typeTexture;
	public UILabel _levelLabel;

	private Const.SupplyTypes _supplyType;
	
	private int _supplyLevel;

	public bool bNeedsRefresh;

	public Const.SupplyTypes SupplyType
	{
		get
		{
			return _supplyType;
		}
		
		set
		{
			_supplyType = value;
			bNeedsRefresh = true;
		}
	}
	public int SupplyLevel
	{
		get
		{
			return _supplyLevel;
		}
		
		set
		{
			_supplyLevel = value;
			bNeedsRefresh = true;
		}
	}
	
	void Update()
	{
		if (bNeedsRefresh) {
			bNeedsRefresh = false;
			_typeTexture.mainTexture = UISuppliesFiller.Instance.suppliesTextures[(int)_supplyType];
			_typeTexture.MakePixelPerfect();
			_levelLabel.text = _supplyLevel.ToString();
		}
	}
}
