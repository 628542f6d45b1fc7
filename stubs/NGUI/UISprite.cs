// Stand-in for NGUI's UISprite: a widget showing a named sprite (of an atlas, which is not kept).
public class UISprite : UIBasicSprite
{
	public string spriteName { get; set; }
}
