// Stand-in for NGUI's UIDrawCall; only its clipping modes None and SoftClip are named.
public class UIDrawCall
{
	public enum Clipping { None, SoftClip }
}
