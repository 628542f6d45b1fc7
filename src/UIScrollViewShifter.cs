using UnityEngine;

/// <summary>
/// Sits on the stage's bottom-button grid. After a different set of buttons is shown, the grid is
/// laid out again and shifted so the visible row stays centred where the grid was placed.
/// </summary>
public class UIScrollViewShifter : MonoBehaviour
{
	UIGrid grid;

	/// <summary>
	/// The grid's x as placed in the scene; taken on the first call, which may come before this
	/// object's Awake.
	/// </summary>
	float originX;
	bool bHasOrigin;

	public void AlignButtons()
	{
		if (!bHasOrigin)
		{
			grid = GetComponent<UIGrid>();
			originX = transform.localPosition.x;
			bHasOrigin = true;
		}

		grid.Reposition();

		// Only active buttons take a cell, so the row is as wide as their count.
		int count = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			if (transform.GetChild(i).gameObject.activeSelf)
				count++;
		}

		// With 3 buttons in 200-wide cells the row spans 400, so the grid moves 200 to the left.
		float rowWidth = (count > 1) ? (count - 1) * grid.cellWidth : 0f;
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(originX - rowWidth * 0.5f, pos.y, pos.z);
	}
}
