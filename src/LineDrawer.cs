/*
 * Links each consecutive pair of nodes in EventSelectController.NodeList with a tiled, rotated
 * sprite built once in Start, so the list must be filled before then.
 */
using UnityEngine;

/// <summary>
/// A NGUI-specific approach at drawing lines.
/// </summary>
public class LineDrawer : MonoBehaviour {

	[SerializeField]
	UIAtlas atlas;
	[SerializeField]
	string tileableDotsUnreached = "TimeBar_FillGrey";

	[SerializeField]
	int depth = 10;

	[SerializeField]
	int spriteHeight = 28;

	[SerializeField]
	float scale = 0.8f;

	void Start () {
		int count = 0;

		for (int i = 0; i < EventSelectController.Instance.NodeList.Count - 1; ++i) {
			EventSelectNode node1 = EventSelectController.Instance.NodeList[i];
			EventSelectNode node2 = EventSelectController.Instance.NodeList[i+1];
			
			UISprite row = NGUITools.AddSprite(gameObject, atlas, tileableDotsUnreached);
			row.name = "line" + count.ToString("00");
			// Each line starts 50 units right of the first node and grows from its left pivot.
			row.gameObject.transform.localPosition = node1.transform.localPosition + new Vector3(50, 0, 0);
			row.gameObject.transform.localScale = Vector3.one * scale;
			row.pivot = UIWidget.Pivot.Left;
			row.depth = depth;
			row.type = UIBasicSprite.Type.Tiled;
			
			// A little bit of math to get the distance between the 2 drag objects
			float theDistance = Vector3.Distance(node1.transform.localPosition, node2.transform.localPosition);
			// Width is divided by scale because the sprite is scaled down afterwards: nodes 200
			// apart at scale 0.8 give a width of 250, drawn as 200.
			int sectionSize = (int)(theDistance / scale);
			row.SetDimensions(sectionSize, spriteHeight);
			
			// rotation + vector algebra
			Vector3 diff = node2.transform.localPosition - node1.transform.localPosition;
			// Atan2 of the offset gives the line's angle about the z axis, so the line points at
			// the next node.
			float radians = Mathf.Atan2(diff.y, diff.x);
			float degrees = radians * Mathf.Rad2Deg;
			row.transform.rotation = Quaternion.Euler(0f, 0f, degrees);
			
			++count;
		}
	}
}
