// Stand-in for NGUI's UICenterOnChild: springs the scroll view so a given child sits in the middle of the view.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public float springStrength = 8f;

	public void CenterOn(Transform target)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv != null && target != null) Center(sv.panel, sv, target, springStrength);
	}

	// Shared with UICenterOnClick: moves the panel by the target's distance from the view's center.
	internal static void Center(UIPanel panel, UIScrollView sv, Transform target, float strength)
	{
		Transform pt = panel.cachedTransform;
		Vector3 offset = NGUIMath.ToAncestorSpace(target, pt, Vector3.zero);
		Vector4 clip = panel.finalClipRegion;
		offset.x -= clip.x;
		offset.y -= clip.y;
		offset.z = 0f;
		if (sv != null && !sv.canMoveHorizontally) offset.x = 0f;
		if (sv != null && !sv.canMoveVertically) offset.y = 0f;
		SpringPanel.Begin(panel.cachedGameObject, pt.localPosition - offset, strength);
	}
}
