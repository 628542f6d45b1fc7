// Stand-in for NGUI's NGUIMath: widget bounds and rectangle helpers.
using UnityEngine;

public static class NGUIMath
{
	// Bounds of the active widgets under trans (itself included), in trans's local space.
	public static Bounds CalculateRelativeWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		for (int i = 0; i < widgets.Length; i++)
		{
			UIWidget w = widgets[i];
			if (!w.enabled) continue;
			Vector3[] corners = w.GetLocalCorners();
			for (int c = 0; c < 4; c++)
			{
				Vector3 p = ToAncestorSpace(w.transform, trans, corners[c]);
				if (!any) { min = max = p; any = true; }
				else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
			}
		}
		if (!any) return new Bounds(Vector3.zero, Vector3.zero);
		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}

	// Offset that moves the rect (minRect..maxRect) inside the area; an area smaller than the rect is widened first.
	public static Vector2 ConstrainRect(Vector2 minRect, Vector2 maxRect, Vector2 minArea, Vector2 maxArea)
	{
		Vector2 offset = Vector2.zero;
		float extraX = (maxRect.x - minRect.x) - (maxArea.x - minArea.x);
		float extraY = (maxRect.y - minRect.y) - (maxArea.y - minArea.y);
		if (extraX > 0f) { minArea.x -= extraX; maxArea.x += extraX; }
		if (extraY > 0f) { minArea.y -= extraY; maxArea.y += extraY; }
		if (minRect.x < minArea.x) offset.x += minArea.x - minRect.x;
		if (maxRect.x > maxArea.x) offset.x -= maxRect.x - maxArea.x;
		if (minRect.y < minArea.y) offset.y += minArea.y - minRect.y;
		if (maxRect.y > maxArea.y) offset.y -= maxRect.y - maxArea.y;
		return offset;
	}

	// Maps a point of t's local space up the parent chain into ancestor's local space.
	internal static Vector3 ToAncestorSpace(Transform t, Transform ancestor, Vector3 p)
	{
		while (t != null && t != ancestor)
		{
			p = t.localRotation * Vector3.Scale(p, t.localScale) + t.localPosition;
			t = t.parent;
		}
		return p;
	}
}
