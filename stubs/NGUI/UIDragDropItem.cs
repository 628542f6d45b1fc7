// Stand-in for NGUI's UIDragDropItem: on release, moves into the container under the touch.
using UnityEngine;

public class UIDragDropItem : MonoBehaviour
{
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
