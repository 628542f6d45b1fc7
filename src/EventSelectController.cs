/*
 * Runs the event-select screen. On Awake it registers itself as the shared instance, gathers the
 * interactive EventSelectNode children of the scroll view in nodeId order, and records the panel's
 * view width. Other scripts read nodes, popups and the current page through it. They call
 * OnChanged after a setting changes, so the game mode is recomputed from the ladder's opponent
 * count and the selected-event labels update. OnEnable hides both popups and defers a Refresh to
 * Update until player prefs are loaded, while Update also watches held key and touch inputs that
 * toggle the props and lines objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class EventSelectController : MonoBehaviour
{

    [SerializeField]
    private UISprite[] pagesSprite;
    [SerializeField]
    private UIScrollView scrollView;
    private Vector2 uiPanelSize;

    /// <summary>
    /// Assigned in Awake, so it is null before any instance wakes, and the last one to wake wins.
    /// </summary>
    private static EventSelectController _instance;
    public static EventSelectController Instance
    {
        get
        {
            return _instance;
        }
    }
    public Const.GameMode SelectedGameMode = Const.DefaultGameMode;

    List<EventSelectNode> _nodeList = new List<EventSelectNode>();
    [SerializeField]
    private GameObject _difficultyPopup;
    [SerializeField]
    private GameObject _refillLifeBarsPopup;

    [SerializeField]
    private UILabelSelectedEventDifficulty _UILabelSelectedEventDifficulty;
    [SerializeField]
    private UILabelSelectedEventEnergyCost _UILabelSelectedEventEnergyCost;
    [SerializeField]
    private UILabelSelectedEventReward _UILabelSelectedEventReward;
    
    [SerializeField]
    private UILabelSelectedGameMode _UILabelSelectedGameMode;
    [SerializeField]
    private UILabelSelectedEventDesc _UILabelSelectedEventDesc;

    public UISprite[] PagesSprite
    {
        get
        {
            return pagesSprite;
        }
    }

    public GameObject DifficultyPopup
    {
        get
        {
            return _difficultyPopup;
        }
    }

    public GameObject RefillLifeBarsPopup
    {
        get
        {
            return _refillLifeBarsPopup;
        }
    }

    public List<EventSelectNode> NodeList
    {
        get
        {
            return _nodeList;
        }
    }

    /// <summary>
    /// The count adds tutorial nodes that are not in _nodeList, so interactive node ids start at
    /// Const.TutorialNodesCount.
    /// </summary>
    public int GetNodeCount()
    {
        return _nodeList.Count + Const.TutorialNodesCount;
    }

    /// <summary>
    /// Maps a node id to a list index by subtracting the tutorial count; if that count were 3, id 3
    /// gives index 0 and ids below 3 throw. This relies on the list holding consecutive ids in
    /// sorted order.
    /// </summary>
    public EventSelectNode GetNode(int nodeId)
    {
        return _nodeList[nodeId - Const.TutorialNodesCount];
    }

    SpringPanel _spInstance;
    public SpringPanel SPInstance
    {
        get
        {
            // Stays null if no SpringPanel exists, so the scene search repeats on every access
            // until one appears.
            if (_spInstance == null)
            {
                _spInstance = FindObjectOfType(typeof(SpringPanel)) as SpringPanel;
            }
            return _spInstance;
        }
    }

    void Awake()
    {
        _instance = this; 

        //find all nodes(clickable) on my children 
        //(nodes placed at the inspector are only visual items... they are not the real interactive nodes)
        //these ones placed at the scrollView is the interactive
        //we needed to split this way because no support for multiple scrollViews on the same panel :(
        {
            _nodeList = scrollView.GetComponentsInChildren<EventSelectNode>().ToList();
            // Sorting by nodeId lines list positions up with the ids that GetNode subtracts from.
            _nodeList = _nodeList.OrderBy(i => i.nodeId).ToList();
        }

        //needed for support to event card limit
        uiPanelSize = scrollView.GetComponent<UIPanel>().GetViewSize();
    }

    void OnEnable()
    {
        _difficultyPopup.SetActive(false);
        _refillLifeBarsPopup.SetActive(false);
        // Refresh waits for Update, which runs it only once GlobalVars exists and has loaded
        // player prefs.
        bNeedsRefresh = true;
    }

    public void OnChanged()
    {
        UpdateGameMode();
        _UILabelSelectedEventDifficulty.OnChanged();
        _UILabelSelectedEventEnergyCost.OnChanged();
        _UILabelSelectedEventReward.OnChanged();
        _UILabelSelectedEventDesc.OnChanged();
        _UILabelSelectedGameMode.OnChanged();
    }
    /// <summary>
    /// An opponent count outside 1 to 4 leaves the previous mode in place.
    /// </summary>
    private void UpdateGameMode()
    {
        if (GlobalVars.Instance.Ladder.numOpponents == 1)
        {
            SelectedGameMode = Const.GameMode.Survival;
        }
        else if (GlobalVars.Instance.Ladder.numOpponents == 2)
        {
            SelectedGameMode = Const.GameMode.DuoFight;
        }
        else if (GlobalVars.Instance.Ladder.numOpponents == 3)
        {
            SelectedGameMode = Const.GameMode.TrioFight;
        }
        else if (GlobalVars.Instance.Ladder.numOpponents == 4)
        {
            SelectedGameMode = Const.GameMode.QuartetFight;
        }
    }

    public int GetSelectedPageId()
    {
        if (SPInstance)
        {
            // The page index is the spring target's x offset divided by one view width, made
            // positive and truncated; a target x of -1250 with a 500-wide view gives page 2.
            return (int)Mathf.Abs(SPInstance.target.x / uiPanelSize.x);
        }
        else
        {
            return 0;
        }
    }

    public int GetSelectedEventEnergyCost()
    {
        // Every event costs one energy bar here, whatever is selected.
        return 1;
    }

    public GameObject propsGO;
    public GameObject linesGO;

    public bool bShowProps = true;
    public bool bShowLines = true;
    void ToggleProps()
    {
        bShowProps = !bShowProps;
        propsGO.SetActive(bShowProps);
    }
    void ToggleLines()
    {
        bShowLines = !bShowLines;
        linesGO.SetActive(bShowLines);
    }

    private bool bNeedsRefresh = false;
    private float touchCheatTimer = 0;
    private float linesCheatTimer = 0;
    void Update()
    {
        if (bNeedsRefresh && GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
        {
            Refresh();
        }

        //CHEAT
        {
            //props...
            bool keyPressed = Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.P);
            // Holding exactly three touches for over two seconds toggles the props; the timer
            // restarts after each toggle, so a longer hold toggles again every two seconds.
            bool fingersDown = Input.touchCount == 3;
            if (fingersDown)
            {
                touchCheatTimer += Time.deltaTime;
            }
            else
            {
                touchCheatTimer = 0;
            }

            if (keyPressed || touchCheatTimer > 2.0f)
            {
                touchCheatTimer = 0;
                ToggleProps();
            }


            //lines...
            keyPressed = Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.L);
            // The same hold rule with exactly two touches toggles the lines; each timer resets as
            // soon as its finger count is not met.
            fingersDown = Input.touchCount == 2;
            if (fingersDown)
            {
                linesCheatTimer += Time.deltaTime;
            }
            else
            {
                linesCheatTimer = 0;
            }

            if (keyPressed || linesCheatTimer > 2.0f)
            {
                linesCheatTimer = 0;
                ToggleLines();
            }
        }

        
    }

    void Refresh()
    {
        // Clearing the flag first makes this run once per enable.
        bNeedsRefresh = false;

        UpdateGameMode();


        //CHECK SPECIAL ATTACKS TEXTBOX
        if (!GlobalVars.Instance.GetShownTextBox(Const.TextBoxType.Skill_Level))
        {
            // The skill-level text box is shown once the round is past the free special attacks
            // round, unless it has been shown already.
            if (GlobalVars.Instance.RoundId > Const.FreeSpecialAttacksRoundId)
            {
                TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.Skill_Level);
            }
        }
    }

    void RefreshAllNodes()
    {
        EventSelectNode[] nodes = scrollView.GetComponentsInChildren<EventSelectNode>();
        //loop through all nodes and refresh
        for (int id = 0; id < nodes.Length; id++)
        {
            nodes[id].Refresh();
        }
    }
}
