/*
 * Builds a fixed row of ten skin buttons under the scroll view. Whenever the stage's active
 * fighter changes, it shows one button per skin of that fighter with its icon, hides the rest, and
 * resets the scroll limits and position. Each button name ends in a two-digit index that Painter
 * parses back into a skin id.
 */
using UnityEngine;

public class ReskinIcons : MonoBehaviour {

    [SerializeField]
    Object btnPrefab;

    GameObject[] buttons;
    public GameObject[] Buttons {
        get { return buttons; }
    }

    Fighter _fighter;
    MaterialChanger _reskiner;

    UIScrollView _scrollView;
    NGUISpringPanelLimits _nguiSpringPanelLimits;

    /// <summary>
    /// Horizontal spacing between buttons; minX in Update uses the same 140 as a literal.
    /// </summary>
    float width = 140f;

    static ReskinIcons _instance;
    public static ReskinIcons Instance { get { return _instance; } }
    
    void Awake() {
        _instance = this;
        _scrollView = transform.parent.GetComponent<UIScrollView>();
        _nguiSpringPanelLimits = transform.parent.GetComponent<NGUISpringPanelLimits>();

        CreateButtons();
    }

    void CreateButtons() {

        // const says there can be a maximum of 10 reskins
        buttons = new GameObject[10];
        for (int i = 0; i < 10; i++) {
            buttons[i] = Instantiate(btnPrefab) as GameObject;
            buttons[i].transform.parent = transform;
            // Button i sits at i * 140 on x, so button 3 is at 420.
            buttons[i].transform.localPosition = new Vector3(i * width, 0f, 0f);
            buttons[i].transform.localScale = Vector3.one;
            // ToString("00") pads to two digits, such as button05, which Painter's two-character
            // Substring relies on.
            buttons[i].name = "button" + i.ToString("00");
        }
    }

    void Update() {

        Fighter tempFighter = AvatarSwitcherStage.Instance.Player;
        // Reference comparison, so the setup below runs on the first frame and after each avatar
        // switch only.
        if (tempFighter != _fighter) {
            _fighter = tempFighter;
            _reskiner = _fighter.GetComponent<MaterialChanger>();

            // Lets the row scroll left until the last skin reaches the start: four skins give minX
            // -420 and maxX 0.
            _nguiSpringPanelLimits.minX = -((_reskiner.reskins.Length - 1) * 140);
            _nguiSpringPanelLimits.maxX = 0;

            _scrollView.ResetPosition();

            UpdateButtons();
            _scrollView.transform.localPosition = new Vector3(0f, -117f, 0f);
            _scrollView.ResetPosition();
        }

    }

    public void UpdateButtons() {

        for (int i = 0; i < 10; i++) {
            // Slots past the fighter's skin count are hidden; index Length-1 is the last one
            // shown.
            if (i > _reskiner.reskins.Length - 1) {
                NGUITools.SetActive(buttons[i], false);
            }
            else {
                NGUITools.SetActive(buttons[i], true);
                buttons[i].GetComponentInChildren<UITexture>().mainTexture = _reskiner.reskins[i].iconTexture;    
            }
        }
    }
}
