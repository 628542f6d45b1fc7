// Stand-in for NGUI's UIProgressBar: a value clamped to 0..1 with its foreground and thumb references.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public Transform thumb;

	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;

	public UIWidget foregroundWidget
	{
		get { return mFG; }
		set { mFG = value; }
	}

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
