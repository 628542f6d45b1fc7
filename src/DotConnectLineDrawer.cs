/*
 * Builds one tiled NGUI sprite for each pair of consecutive node ids in the parent DotConnect, and
 * shows each sprite once both of its nodes are connected. CreateLines makes the sprites on its
 * first call and only repositions them later, because a shuffle changes which node holds each id.
 * UpdateLines runs every frame, and OnEnable hides all lines again.
 */
using UnityEngine;
using System.Collections.Generic;

public class DotConnectLineDrawer : MonoBehaviour
{
	[SerializeField]
	private bool bLinesCreated;

	private DotConnect _pattern;
	
	public DotConnect Pattern
	{
		get
		{
			if(_pattern == null)
				_pattern = GetComponentsInParent<DotConnect>(true)[0];
			
			return _pattern;
		}
	}

	[SerializeField]
	private string spriteName = "swipeconnect_arrow2";

	[SerializeField]
	private int depth = 10;

	[SerializeField]
	private int spriteHeight = 28;

	[SerializeField]
	private float scale = 0.8f;

	private List<UISprite> lineList = new List<UISprite>();
	
	[SerializeField]
	private UIAtlas atlas;

	/// <summary>
	/// Set by whichever drawer last ran Awake.
	/// </summary>
	private static DotConnectLineDrawer _instance;
	public static DotConnectLineDrawer Instance
	{
		get
		{
			return _instance;
		}
	}
	
	// Use this for initialization
	private void Awake () 
	{
		_instance = this;

		_pattern = GetComponentsInParent<DotConnect>(true)[0];
	}

	/// <summary>
	/// Hides lines from an earlier run, so a pattern shown again starts with none visible.
	/// </summary>
	private void OnEnable()
	{
		for(int i = 0; i < lineList.Count; ++i)
		{
			lineList[i].enabled = false;
		}
	}
	
	// Update is called once per frame
	private void Update () 
	{
		UpdateLines();
	}

	public void CreateLines()
	{
		int lineId = 0;
		// n nodes give n-1 lines, and lineList[i] joins ids i and i+1.
		for(int i = 0; i < Pattern.NodesList.Count - 1; ++i)
		{
			DotConnectNode node1 = Pattern.NodesList.Find(x=>x.nodeId == i);
			DotConnectNode node2 = Pattern.NodesList.Find(x=>x.nodeId == (i+1));

			if(!bLinesCreated)
			{
				UISprite sprite = NGUITools.AddSprite(gameObject, atlas, spriteName);

				sprite.gameObject.name = "line" + lineId.ToString("00");
				
				sprite.gameObject.transform.localPosition = node1.transform.localPosition;
				sprite.gameObject.transform.localScale = Vector3.one * scale;
				
				// A left pivot puts the sprite's start on node1, so the rotation swings its far
				// end toward node2.
				sprite.pivot = UIWidget.Pivot.Left;
				
				sprite.depth = depth;
				
				sprite.type = UIBasicSprite.Type.Tiled;
				
				float distance = Vector3.Distance(node1.transform.localPosition, node2.transform.localPosition);
				// The sprite is scaled by scale, so its width is divided by scale to span the full
				// gap: a 200-unit gap at scale 0.8 gives width 250.
				int width = (int) (distance/scale);
				sprite.SetDimensions(width, spriteHeight);

				Vector3 diff = node2.transform.localPosition - node1.transform.localPosition;	
				float rotation = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
				sprite.transform.rotation = Quaternion.Euler(0, 0, rotation);

				sprite.enabled = false;

				lineList.Add(sprite);
			}
			else
			{
				lineList[i].gameObject.transform.localPosition = node1.transform.localPosition;
				
				float distance = Vector3.Distance(node1.transform.localPosition, node2.transform.localPosition);
				int width = (int) (distance/scale);
				lineList[i].SetDimensions(width, spriteHeight);
				
				Vector3 diff = node2.transform.localPosition - node1.transform.localPosition;	
				float rotation = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
				lineList[i].transform.rotation = Quaternion.Euler(0, 0, rotation);
			}
			lineId++;
		}

		bLinesCreated = true;
	}

	public void UpdateLines()
	{
		if(Pattern.NodesList == null)
			return;

		for(int i = 0; i < Pattern.NodesList.Count - 1; ++i)
		{
			DotConnectNode node1 = Pattern.NodesList.Find(x=>x.nodeId == i);
			DotConnectNode node2 = Pattern.NodesList.Find(x=>x.nodeId == (i+1));

			// Lines are only ever enabled here; hiding them happens in OnEnable.
			if(node1.NodeState == NodeStates.Connected && node2.NodeState == NodeStates.Connected)
			{	
				lineList[i].enabled = true;
			}
		}
	}
}
