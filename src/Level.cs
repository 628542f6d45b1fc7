/*
 * Each Level registers itself with LevelMgr on Awake and, if set to, gathers its StartPos
 * children. ChooseRandomStartPos only picks an index and raises a flag. Update then waits until
 * Game.Instance.Enemy exists before moving KeepDistance to that spot and reframing the camera.
 */
using UnityEngine;

public class Level : MonoBehaviour 
{
	public Const.LevelType levelType;
	public bool useRandomStartPos;
	private StartPos[] randomStartPos;
	private int currentStartPosId;
	public GameObject startPosContainerGO;
	/// <summary>
	/// This reads the chosen start position, so randomStartPos must already be filled.
	/// </summary>
	public Vector3 CombatVector { get { return randomStartPos[currentStartPosId].transform.right; } }

	bool bNeedsRefresh;
	void Awake()
	{
		LevelMgr.Instance.RegisterLoadedLevel(this);

		if(useRandomStartPos)
		{
			if(startPosContainerGO == null)
			{
				Debug.LogError("trying to use random StartPos, but startPosContainterGO cannot be found");
				return;
			}
			randomStartPos = startPosContainerGO.GetComponentsInChildren<StartPos>();
		}
	}

	void Update()
	{
		if(bNeedsRefresh && Game.Instance.Enemy != null)
		{
			bNeedsRefresh = false;
			SnapChampionsAtStartPos();
		}
	}

	public void ChooseRandomStartPos()
	{
		// The integer Random.Range excludes its upper bound, so a non-empty array always yields a
		// valid index.
		currentStartPosId = Random.Range(0, randomStartPos.Length);
		bNeedsRefresh = true;
	}

	void SnapChampionsAtStartPos()
	{
		KeepDistance.Instance.transform.position = randomStartPos[currentStartPosId].transform.position;
		KeepDistance.Instance.transform.rotation = randomStartPos[currentStartPosId].transform.rotation;
		KeepDistance.Instance.Reposition();
		AutoFrameCamera.Instance.FocusCameraOnChampions(true);
	}
}
