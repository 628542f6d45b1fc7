// Stand-in for NGUI's UIDragDropItem: follows the drag and, on release, moves into the container under the touch.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
	protected Transform mParent;

	protected virtual void OnDragStart()
	{
		mParent = transform.parent;
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		transform.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	protected virtual void OnDragEnd()
	{
		OnDragDropRelease(UICamera.hoveredObject);
	}

	// Dropped on a container: becomes its child; anywhere else: goes back where it came from. Grids re-lay out.
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (mParent == null) mParent = transform.parent;
		UIDragDropContainer container = NGUITools.FindInParents<UIDragDropContainer>(surface);
		Transform target = mParent;
		if (container != null) target = (container.reparentTarget != null) ? container.reparentTarget : container.transform;
		transform.parent = target;
		RepositionGrid(mParent);
		if (target != mParent) RepositionGrid(target);
		mParent = null;
	}

	static void RepositionGrid(Transform t)
	{
		UIGrid grid = (t != null) ? NGUITools.FindInParents<UIGrid>(t.gameObject) : null;
		if (grid != null) grid.Reposition();
	}
}
