// Stand-in for NGUI's UIScrollView: moves its panel while keeping the view in place through the clip offset.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted }

	public Movement movement = Movement.Horizontal;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }
	public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

	// Scrolls so the content's contentPivot corner lines up with the same corner of the view.
	public void ResetPosition()
	{
		if (!gameObject.activeInHierarchy) return;
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y);
	}

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
	}

	// x: 0 = left edge, 1 = right edge; y: 0 = top edge, 1 = bottom edge of the content in view.
	void SetDragAmount(float x, float y)
	{
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		UIPanel p = panel;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float ox = Mathf.Lerp(b.min.x + hx, b.max.x - hx, x);
		float oy = Mathf.Lerp(b.max.y - hy, b.min.y + hy, y);
		Vector3 pos = transform.localPosition;
		if (canMoveHorizontally) { pos.x += clip.x - ox; clip.x = ox; }
		if (canMoveVertically) { pos.y += clip.y - oy; clip.y = oy; }
		transform.localPosition = pos;
		if (p.clipping != UIDrawCall.Clipping.None) p.clipOffset = new Vector2(clip.x - p.baseClipRegion.x, clip.y - p.baseClipRegion.y);
		else p.clipOffset = new Vector2(clip.x, clip.y);
	}
}
