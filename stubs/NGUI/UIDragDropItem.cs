// Stand-in for NGUI's UIDragDropItem: when the drag ends, moves into the container under the touch.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	// Sent by the event camera when a drag ends, with the object under the touch as the hovered object.
	protected virtual void OnDragEnd()
	{
		OnDragDropRelease(UICamera.hoveredObject);
	}

	// Dropped on a container: becomes its child; anywhere else: stays where it is. Grids re-lay out.
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		Transform from = transform.parent;
		UIDragDropContainer container = NGUITools.FindInParents<UIDragDropContainer>(surface);
		Transform target = (container != null) ? container.transform : from;
		transform.parent = target;
		RepositionGrid(from);
		if (target != from) RepositionGrid(target);
	}

	static void RepositionGrid(Transform t)
	{
		UIGrid grid = (t != null) ? NGUITools.FindInParents<UIGrid>(t.gameObject) : null;
		if (grid != null) grid.Reposition();
	}
}
