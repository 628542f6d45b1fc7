// Stand-in for NGUI's UIDrawCall; only its clipping mode None is named.
public class UIDrawCall
{
	public enum Clipping { None }
}
