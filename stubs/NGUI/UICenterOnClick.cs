// Stand-in for NGUI's UICenterOnClick: a click centers the scroll view on this object.
using UnityEngine;

public class UICenterOnClick : MonoBehaviour
{
	void OnClick()
	{
		UICenterOnChild center = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		if (center != null)
		{
			if (center.enabled) center.CenterOn(transform);
			return;
		}
		UIPanel panel = NGUITools.FindInParents<UIPanel>(gameObject);
		if (panel != null && panel.clipping != UIDrawCall.Clipping.None)
			UICenterOnChild.Center(panel, panel.GetComponent<UIScrollView>(), transform, 6f);
	}
}
