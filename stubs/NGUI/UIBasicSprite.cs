// Stand-in for NGUI's UIBasicSprite: the common base of UISprite and UITexture (type and fill).
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type { Tiled }

	float fill = 1f;

	public Type type { get; set; }

	public float fillAmount
	{
		get { return fill; }
		set { fill = Mathf.Clamp01(value); }
	}
}
