/*
 * A drop slot that mirrors its grid's first item each frame: when filled, it hides the drag-here
 * hint and shows the supply type name; when empty, it shows the hint and clears the name. Awake
 * sets each label active from its flag, and afterwards a label is changed only if its flag is on.
 */
using UnityEngine;

public class UIIngredient : UIDragDropContainer
{

	public bool showItemNameLabel = false;
	public bool showDragHereLabel = false;
	public int slotId;
	
	private UIGrid _grid;

	public UILabel _labelItemName;	
	public UILabel _labelDragHere;

	private static string EMPTY_ITEM_NAME = string.Empty;
	
	void Awake()
	{
		_grid = GetComponentInChildren<UIGrid>();
		_labelItemName.gameObject.SetActive(showItemNameLabel);
		_labelDragHere.gameObject.SetActive(showDragHereLabel);
	}



	void Update()
	{
		if (_grid.GetChildList().size > 0 ) {
			var uiSupply = _grid.GetChild(0).GetComponentInChildren<UISupply>();
			ShowLabelDragHere(false);		
			
			var itemName = uiSupply.SupplyType.ToString();
			UpdateLabelItemName(itemName);
		} else {
			ShowLabelDragHere(true);		
			UpdateLabelItemName(EMPTY_ITEM_NAME);		
		}
	}
	
	private void ShowLabelDragHere(bool bVal)
	{
		if (showDragHereLabel) {
			_labelDragHere.gameObject.SetActive(bVal);
		}
	}
	private void UpdateLabelItemName(string text)
	{
		if (showItemNameLabel) {
			_labelItemName.text = text;
		}
	}
}
