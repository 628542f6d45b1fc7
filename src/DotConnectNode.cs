/*
 * One numbered dot. Its state setter also recolors the texture, OnEnable shows nodeId+1 and resets
 * the state to Idle, and OnPressed connects the dot only in id order, advancing the parent's
 * CurrentNode.
 */
using UnityEngine;

public class DotConnectNode : MonoBehaviour 
{
	public int nodeId;
	
	public Color IdleColor = Color.white;
	
	public Color ConnectedColor = Color.green;

	private UILabel label;
	
	private UITexture texture;
	
	private DotConnect _pattern;
	
	private NodeStates _nodeState;
	public NodeStates NodeState
	{
		get { return _nodeState; }
		set 
		{
			_nodeState = value;
			
			switch(_nodeState)
			{
				case NodeStates.Idle:
					texture.color = IdleColor;
				break;
				
				case NodeStates.Connected:
					texture.color = ConnectedColor;
				break;
				
				default:
					Debug.LogError("need to implement state " + _nodeState.ToString());
				break;
			}
		}
	}
	
	private void Awake()
	{
		label = GetComponentInChildren<UILabel>();
		
		texture = GetComponent<UITexture>();
		
		_pattern = GetComponentInParent<DotConnect>();
	}
	
	private void OnEnable()
	{
		label.text = (nodeId + 1).ToString();
		
		NodeState = NodeStates.Idle;
	}
	
	public void OnPressed()
	{
		if(NodeState == NodeStates.Idle)
		{
			// Id 0 connects here without advancing CurrentNode; later ids need the previous id
			// connected first. With 4 nodes, pressing 0,1,2,3 moves CurrentNode to 3, which equals
			// Count-1 and completes the pattern.
			if(_pattern.CurrentNode == nodeId)
			{
				NodeState = NodeStates.Connected;
			}
			else if(nodeId > 0 && (_pattern.CurrentNode + 1) == nodeId)
			{
				var prevNode = _pattern.NodesList.Find(i=>i.nodeId == (nodeId - 1));
				
				if(prevNode.NodeState == NodeStates.Connected)
				{
					NodeState = NodeStates.Connected;
					_pattern.CurrentNode += 1;	
					
					if(_pattern.CurrentNode == (_pattern.NodesList.Count - 1))
					{
						DotConnectMgr.Instance.OnComplete();
					}
				}
			}
		}
	}
}
