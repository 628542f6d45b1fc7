/*
 * Fills a radial texture by charge, from 0 to 1, and blends its color from startColor to endColor.
 * Both are reset on activation.
 */
using UnityEngine;

public class UIChargerRadialFill : UIChargerBase 
{
	public UIWidget radial;
	
	public Color startColor = Color.white;
	
	public Color endColor = Color.red;
	
	protected override void OnActivateCharger()
	{
		base.OnActivateCharger();
		
		UpdateRadial();
	}
	
	protected override void UpdateAssets()
	{
		if(charge > 0)
		{
			base.UpdateAssets();
			UpdateRadial();
		}
	}
	
	private void UpdateRadial()
	{
		(radial as UITexture).fillAmount = Mathf.Lerp(0f, 1f, charge);
		
		(radial as UITexture).color = Color.Lerp(startColor, endColor, charge);
	}
}
