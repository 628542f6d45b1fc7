// Stand-in for NGUI's UIToggle: a checkbox whose value flips on click.
using UnityEngine;

public class UIToggle : MonoBehaviour
{
	public bool startsActive = false;

	bool mIsActive;
	bool mStarted;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (mStarted) mIsActive = value;
			else startsActive = value;
		}
	}

	void Start()
	{
		mIsActive = startsActive;
		mStarted = true;
	}

	void OnClick()
	{
		if (enabled) value = !value;
	}
}
