// Stand-in for NGUI's UITweener: advances tweenFactor from 0 to 1 (or back) over one second of unscaled time; subclasses apply the value.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	float factor = 0f;
	float direction = 1f;

	public float tweenFactor
	{
		get { return factor; }
	}

	void Update()
	{
		factor += Time.unscaledDeltaTime * direction;
		if ((direction > 0f && factor >= 1f) || (direction < 0f && factor <= 0f))
		{
			factor = Mathf.Clamp01(factor);
			Sample(factor, true);
			enabled = false;
		}
		else Sample(factor, false);
	}

	public void Play(bool forward)
	{
		direction = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }

	public void ResetToBeginning()
	{
		factor = (direction < 0f) ? 1f : 0f;
		Sample(factor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		OnUpdate(Mathf.Clamp01(factor), isFinished);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}
