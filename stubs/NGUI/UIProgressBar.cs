// Stand-in for NGUI's UIProgressBar: a value clamped to 0..1 with its foreground and thumb references.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public Transform thumb;

	float valueF = 1f;

	public UIWidget foregroundWidget { get; set; }

	public float value
	{
		get { return valueF; }
		set { valueF = Mathf.Clamp01(value); }
	}
}
