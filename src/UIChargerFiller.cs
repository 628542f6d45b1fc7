/*
 * Fills and tints a texture in step with charge, with fillAmount equal to charge. Activation
 * resets it to empty, and updates wait for the first tap.
 */
using UnityEngine;

public class UIChargerFiller : UIChargerBase 
{
	public UIWidget filler;
	
	public Color startColor = Color.white;
	
	public Color endColor = Color.red;
	
	protected override void OnActivateCharger()
	{
		base.OnActivateCharger();
		
		UpdateFiller();
	}
	
	protected override void UpdateAssets()
	{
		if(charge > 0)
		{
			base.UpdateAssets();
			UpdateFiller();
		}
	}

	private void UpdateFiller()
	{
		(filler as UITexture).fillAmount = Mathf.Lerp(0f, 1f, charge);
		
		(filler as UITexture).color = Color.Lerp(startColor, endColor, charge);
	}
}
