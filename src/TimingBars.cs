using UnityEngine;

/// <summary>
/// One variation of the timing bar: widths and centre offsets of the good and perfect zones,
/// before the difficulty shrink.
/// </summary>
[System.Serializable]
public struct TimingBars
{
	public float goodScale;
	public float perfectScale;
	public float goodOffset;
	public float perfectOffset;
}
