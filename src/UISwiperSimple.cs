/*
 * Swiper variant with an arrow whose fill follows the charge. The arrow's colour switches from
 * startColor to endColor at full charge, and it updates on activation and on every frame with some
 * charge.
 */
using UnityEngine;

public class UISwiperSimple : UISwiperBase {

	public UIWidget arrow;
	public UIWidget arrowFill;
	public Color startColor = Color.white;
	public Color endColor = Color.red;

	protected override void OnActivateSwiper ()
	{
		base.OnActivateSwiper ();
		UpdateArrow();
	}

	protected override void UpdateAssets ()
	{
		if(charge > 0)
		{
			base.UpdateAssets ();
			UpdateArrow();
		}
	}

	private void UpdateArrow()
	{
		if(arrowFill)
		{
			(arrowFill as UITexture).fillAmount = Mathf.Lerp(0,1,charge);
		}
		
		if(charge == 1)
		{
			(arrow as UITexture).color = endColor;
		}
		else
		{
			(arrow as UITexture).color = startColor;
		}
	}

}
