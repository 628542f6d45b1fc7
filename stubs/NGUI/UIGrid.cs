// Stand-in for NGUI's UIGrid: lays its children out in one row of fixed-width cells.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	void Start() { Reposition(); }

	public BetterList<Transform> GetChildList()
	{
		BetterList<Transform> list = new BetterList<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++) list.Add(t.GetChild(i));
		return list;
	}

	public Transform GetChild(int index)
	{
		BetterList<Transform> list = GetChildList();
		return (index < list.size) ? list[index] : null;
	}

	// Child i goes i cells to the right of the grid's origin.
	public void Reposition()
	{
		BetterList<Transform> list = GetChildList();
		for (int i = 0; i < list.size; i++)
		{
			Transform t = list[i];
			t.localPosition = new Vector3(cellWidth * i, 0f, t.localPosition.z);
		}
	}
}
