// Stand-in for NGUI's UIButton: enabled state (through the collider) and the colors it gives its target widget.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color disabledColor = Color.grey;

	Color mDefaultColor;
	bool mInitDone;

	void Awake() { Init(); }

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		mDefaultColor = (w != null) ? w.color : Color.white;
	}

	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set { Init(); mDefaultColor = value; ApplyColor(); }
	}

	// A button without a collider counts as enabled while the component is.
	public bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider c = GetComponent<Collider>();
			return c == null || c.enabled;
		}
		set
		{
			if (isEnabled == value) return;
			Collider c = GetComponent<Collider>();
			if (c != null) c.enabled = value;
			else enabled = value;
			ApplyColor();
		}
	}

	void ApplyColor()
	{
		Init();
		UIWidget w = (tweenTarget != null) ? tweenTarget.GetComponent<UIWidget>() : null;
		if (w != null) w.color = isEnabled ? mDefaultColor : disabledColor;
	}
}
