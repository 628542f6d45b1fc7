/*
 * A drop container that updates its labels after a drop: when its child grid holds an item, it
 * hides the drag-here hint and shows the first item's supply type name.
 */
using UnityEngine;

public class Ingredient : UIDragDropContainer
{

	public bool showItemName = false;
	private UIGrid _grid;

	public UILabel _labelDragHere;
	public UILabel _labelItemName;


	void Awake()
	{
		_grid = GetComponentInChildren<UIGrid>();
	}

	void OnDrag (Vector2 delta)
	{
	}
	void OnDrop (GameObject go)
	{
		if (_grid.GetChildList().size > 0 ) {
			ShowLabelDragHere(false);		

			var uiSupply = _grid.GetChild(0).GetComponentInChildren<UISupply>();
			var itemName = uiSupply.SupplyType.ToString();
			UpdateLabelItemName(itemName);
		}
	}

	
	private void ShowLabelDragHere(bool bVal)
	{
		_labelDragHere.gameObject.SetActive(bVal);
	}
	private void UpdateLabelItemName(string text)
	{
		_labelItemName.text = text;
	}
}
