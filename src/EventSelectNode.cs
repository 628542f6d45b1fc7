/*
 * Drives one map node of the round-selection screen. Awake registers the node in FacebookMgr's
 * node list, and Update watches GlobalVars.RoundId once player prefs are loaded, flagging a
 * Refresh when it changes or when the node is re-enabled. Refresh shows reached nodes with a
 * number, a selected or unselected look and a star sprite, and shows other nodes as undiscovered.
 * A click on a reached node sets RoundId, so every node picks up the new selection on its next
 * Update.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EventSelectNode : MonoBehaviour
{
	[SerializeField]
	string UnselectedSpriteName;
	[SerializeField]
	string	SelectedSpriteName;
	[SerializeField]
	string UnDiscoveredSpriteName;
	
	[SerializeField]
	Color UnselectedColor = new Color(111f/255f, 225f/255f, 249f/255f);
	[SerializeField]
	Color SelectedColor = new Color(102f/255f, 218f/255f, 47f/255f);
	
	public int nodeId;
    int _currentRoundId;
    UILabel _label;
    UISprite _nodeSprite;

    [SerializeField]
    UISprite starsSprite;
    [SerializeField]
    string[] starsSpriteNames;

    bool bNeedsRefresh;

    GameObject faceFriendsNodeRef;
    UICenterOnClickRestricted _uiCenterOnClickRestricted;

	void Awake()
    {
		_label = GetComponentInChildren<UILabel>();
        _nodeSprite = GetComponent<UISprite>();
        if (FacebookMgr.Instance != null)
            FacebookMgr.Instance.mapNodes.Add(this);
        _uiCenterOnClickRestricted = GetComponent<UICenterOnClickRestricted>();
	}

    void OnEnable()
    {
        // Forces a refresh on each enable, which also covers a RoundId equal to the cached default
        // of 0, where Update would see no change.
        bNeedsRefresh = true;
    }

    void CenterOnNode()
    {
        _uiCenterOnClickRestricted.OnClick();
    }

    void Update()
    {
        if (GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
        {
            if (_currentRoundId != GlobalVars.Instance.RoundId)
            {
                _currentRoundId = GlobalVars.Instance.RoundId;
                bNeedsRefresh = true;
            }
        }

        if (bNeedsRefresh)
            Refresh();
    }

    public void Refresh()
    {
        bNeedsRefresh = false;

        // Renames the object with a two-digit id, so node 7 becomes "Node07".
        gameObject.name = "Node" + nodeId.ToString("00");

        if (GlobalVars.Instance && nodeId <= GlobalVars.Instance.ReachedRoundId)
        {
            // The shown number skips tutorial nodes: with a tutorial count of 3, node 5 shows
            // "03".
            _label.text = (nodeId - Const.TutorialNodesCount + 1).ToString("00");

            if (nodeId == _currentRoundId)
            {
                CenterOnNode();
                _nodeSprite.spriteName = SelectedSpriteName;
                _nodeSprite.color = SelectedColor;
            }
            else
            {
                _nodeSprite.spriteName = UnselectedSpriteName;
                _nodeSprite.color = UnselectedColor;
            }

            starsSprite.enabled = true;
            // GetStars indexes starsSpriteNames directly, so the array needs an entry for every
            // star count it can return.
            starsSprite.spriteName = starsSpriteNames[GlobalVars.Instance.GetStars(nodeId)];
        }
        else
        {
            _label.text = string.Empty;
            _nodeSprite.spriteName = UnDiscoveredSpriteName;
            _nodeSprite.color = Color.white;
            starsSprite.enabled = false;
        }
    }

    void OnClick()
    {
        if (EventSelectListener.Instance.IsGameStartInitiated)
        {
            print("game start already initiated, ignoring Node OnClick");
            return;
        }

        if (nodeId <= GlobalVars.Instance.ReachedRoundId)
        {
            GlobalVars.Instance.RoundId = nodeId;
            EventSelectController.Instance.OnChanged();

            if (FacebookMenuListener.Instance != null)
                FacebookMenuListener.Instance.OnEventStationPressed();
        }
	}

    public GameObject GetFaceFriendsNodeRef()
    {
        return faceFriendsNodeRef;
    }

    public void SetFaceFriendsNodeRef(GameObject _faceFriendsNodeRef)
    {
        faceFriendsNodeRef = _faceFriendsNodeRef;
    }
}
