// Stand-in for NGUI's UICenterOnChild: springs the scroll view sideways so a given child sits in the middle of the view.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	// Moves the panel by the target's distance from the view's center.
	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv == null || target == null) return;
		UIPanel panel = sv.panel;
		Transform pt = panel.cachedTransform;
		float offset = NGUIMath.ToAncestorSpace(target, pt, Vector3.zero).x - panel.finalClipRegion.x;
		SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - new Vector3(offset, 0f, 0f), 8f);
	}
}
