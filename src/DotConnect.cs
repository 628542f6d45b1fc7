/*
 * Prepares one connect-the-dots pattern. Show(true) restarts progress at node 0, may renumber the
 * child nodes in random order, lays out the line sprites between consecutive ids, and may open a
 * gesture tutorial before the object is activated.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class DotConnect : MonoBehaviour 
{
	public Const.GestureType gestureType;
	
	public GestureTutorial gestureTutorial;
	
	public Const.DotConnectType type;

	public bool randomizeNodes = true;

	private List<int> shuffledNodeIds = new List<int>();

	private int _currentNode;

    public int CurrentNode
	{
        get { return _currentNode; }
        set { _currentNode = value; }
    }

	private List<DotConnectNode> _nodesList;

	/// <summary>
	/// Fetches the child nodes again, inactive ones included, whenever the cached list is null or
	/// empty.
	/// </summary>
	public List<DotConnectNode> NodesList
	{
        get 
		{ 
			if(_nodesList != null && _nodesList.Count > 0)
				return _nodesList; 
			
			_nodesList = GetComponentsInChildren<DotConnectNode>(true).ToList();
			return _nodesList;
		}
        set { _nodesList = value; }
    }

	private DotConnectLineDrawer _lineDrawer;
	public DotConnectLineDrawer LineDrawer
	{
		get
		{
			if(_lineDrawer == null)
				_lineDrawer = GetComponentsInChildren<DotConnectLineDrawer>(true)[0];
			
			return _lineDrawer;
		}
	}
	
	private void Awake()
	{
		_nodesList = GetComponentsInChildren<DotConnectNode>(true).ToList();
		_lineDrawer = GetComponentInChildren<DotConnectLineDrawer>();
	}
	
	public void Show(bool bShow)
	{
		if(bShow)
		{
			CurrentNode = 0;

			if(randomizeNodes)
			{
				if(NodesList.Count == 0)
				{
					Debug.LogError("invalid NodeList, cannot shuffle... check this!!!! " + name);
				}

				ShuffleNodes(NodesList.Count);
			}

			LineDrawer.CreateLines();
			
			if(gestureTutorial)
			{
				gestureTutorial.ShowTutorial(!GlobalVars.Instance.GetHasShownGestureTutorial(gestureType));
			}
		}
		
		// Activation comes after the shuffle, so nodes enabled here show their new numbers from
		// their OnEnable.
		gameObject.SetActive(bShow);
	}

	/// <summary>
	/// Builds a random permutation by drawing without replacement, then maps each node's current id
	/// through it, so node ids must already be 0..n-1. Example: ids 0,1,2 with permutation [2,0,1]
	/// become 2,0,1. The final sort makes each list index equal its nodeId.
	/// </summary>
	public void ShuffleNodes(int numNodes)
	{
		List<int> idsList = new List<int>();
		for(int i = 0; i < numNodes; i++)
		{
			idsList.Add(i);
		}

		shuffledNodeIds.Clear();

		for(int i = 0; i < numNodes; i++)
		{
			int randomId = UnityEngine.Random.Range(0, idsList.Count);
			shuffledNodeIds.Add(idsList[randomId]);
			idsList.RemoveAt(randomId);
		}

		for(int i = 0; i < _nodesList.Count; ++i)
		{
			_nodesList[i].nodeId = shuffledNodeIds[_nodesList[i].nodeId];
		}

		_nodesList = _nodesList.OrderBy(i => i.nodeId).ToList();
	}
}
