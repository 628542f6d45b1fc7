/*
 * Scales and tints an inner circle by charge, growing it from 1 to 4 times its size by default.
 * The base label and the circle only update once charge is above zero, so the tap prompt stays
 * until the first tap.
 */
using UnityEngine;

public class UIChargerCircleScale : UIChargerBase 
{
	public UIWidget innerCircle;

	public Vector2 innerCircleScaleRange = new Vector2(1, 4);

	public Color startColor = Color.white;

	public Color endColor = Color.red;

	protected override void OnActivateCharger()
	{
		base.OnActivateCharger();
		
		innerCircle.transform.localScale = Vector3.one * Mathf.Lerp(innerCircleScaleRange.x, innerCircleScaleRange.y, charge);
	}

	protected override void UpdateAssets()
	{
		if(charge > 0)
		{
			base.UpdateAssets();
			UpdateCircleScale();
		}
	}

	private void UpdateCircleScale()
	{
		innerCircle.transform.localScale = Vector3.one * Mathf.Lerp(innerCircleScaleRange.x, innerCircleScaleRange.y, charge);
		
		(innerCircle as UITexture).color = Color.Lerp(startColor, endColor, charge);
	}
}
