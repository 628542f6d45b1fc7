// Stand-in for NGUI's UIButton: enabled state (through the collider) and the colors it gives its widget.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	Color mDefaultColor;
	bool mInitDone;

	void Awake() { Init(); }

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		UIWidget w = GetComponent<UIWidget>();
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

	// a disabled button shows grey
	void ApplyColor()
	{
		Init();
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = isEnabled ? mDefaultColor : Color.grey;
	}
}
