// Stand-in for NGUI's UITexture: a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }
	public Rect uvRect { get; set; } = new Rect(0f, 0f, 1f, 1f);

	// Pixel perfect: the widget takes the size of the shown part of its texture.
	public override void MakePixelPerfect()
	{
		if (mainTexture == null) return;
		SetDimensions(Mathf.RoundToInt(mainTexture.width * uvRect.width), Mathf.RoundToInt(mainTexture.height * uvRect.height));
	}
}
