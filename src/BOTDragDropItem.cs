/*
 * A drag-drop item whose release handling only defers to the base UIDragDropItem.
 */
using UnityEngine;

public class BOTDragDropItem : UIDragDropItem
{
	public BOTDragDropItem()
	{}
	
	protected override void OnDragDropRelease(GameObject surface)
	{
		base.OnDragDropRelease(surface);
	}
}
