// Stand-in for NGUI's UIScrollView: moves its panel sideways while keeping the view in place through the clip offset.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public bool canMoveHorizontally { get { return true; } }
	public bool canMoveVertically { get { return false; } }

	// Scrolls so the content's left edge lines up with the view's left edge.
	public void ResetPosition()
	{
		if (!gameObject.activeInHierarchy) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = panel.finalClipRegion;
		MoveRelative(new Vector3(clip.x - (b.min.x + clip.z * 0.5f), 0f, 0f));
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
	}
}
