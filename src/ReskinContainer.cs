/*
 * Drives the buy, equip and equipped buttons of the reskin panel from the skin centred in the
 * scroll view. Once enabled and after GlobalVars has loaded player prefs, a coroutine centres the
 * list on the equipped skin at end of frame and sets Initialized, which Painter checks before
 * applying skins. Every frame it looks up the centred icon's ReskinInfo on the current fighter. It
 * then shows buy when that skin is not owned, equipped when it is the skin in use, and equip
 * otherwise.
 */
using UnityEngine;
using System.Collections;

public class ReskinContainer : MonoBehaviour {

    [SerializeField]
    GameObject equipped;
    [SerializeField]
    GameObject equip;
    [SerializeField]
    GameObject buy;

    [SerializeField]
    UICenterOnChild reskinCenterOnChild;

    /// <summary>
    /// Set in OnEnable and cleared inside DelayedRefresh.
    /// </summary>
    bool bNeedsRefresh = false; // for update
    bool _initialized = false;
    public bool Initialized { get { return _initialized; } }

    static ReskinContainer _instance;
    public static ReskinContainer Instance { get { return _instance; } }

    void Awake() {
        _instance = this;
    }

    void OnEnable() {
        bNeedsRefresh = true;
    }

    void OnDisable() {
        // Cleared on disable so Painter ignores paint calls until the next refresh has finished.
        _initialized = false;
    }

    IEnumerator DelayedRefresh() {
        yield return new WaitForEndOfFrame();

        _initialized = true;
        bNeedsRefresh = false;

        UICenterOnClick[] reskinBtns = reskinCenterOnChild.GetComponentsInChildren<UICenterOnClick>();
        int equippedReskinId = GlobalVars.Instance.GetEquippedReskin(GlobalVars.Instance.GetPlayerChampion());
        // The equipped skin id indexes the button array directly, so id 3 centres the fourth
        // UICenterOnClick found; the id must be below the number of buttons.
        reskinCenterOnChild.CenterOn(reskinBtns[equippedReskinId].transform);
    }

    void Update() {
        // For some reason, OnEnable is called BEFORE the Awake method of GlobalVars...
        if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs) {
            StartCoroutine("DelayedRefresh");
        }

        MaterialChanger materialChanger = AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>();

        ReskinInfo outReskinInfo;
        bool found = materialChanger.GetReskinInfoByIcon(UIScrollViewSelected.Instance.CenteredGO.GetComponentInChildren<UITexture>().mainTexture, out outReskinInfo);

        if (found) {
            if (GlobalVars.Instance.IsReskinOwned(AvatarSwitcherStage.Instance.Player.champion, outReskinInfo)) {
                NGUITools.SetActive(buy, false);

                // Compared by name: the centred skin counts as in use when its name equals the
                // current reskin's.
                bool equipping = materialChanger.CurrentReskin.name == outReskinInfo.name;

                if (equipping) {
                    NGUITools.SetActive(equip, false);
                    NGUITools.SetActive(equipped, true);
                }
                else {
                    NGUITools.SetActive(equip, true);
                    NGUITools.SetActive(equipped, false);
                }
            }
            else {
                // An unowned skin shows only the buy button.
                NGUITools.SetActive(buy, true);
                NGUITools.SetActive(equip, false);
                NGUITools.SetActive(equipped, false);
            }
        }
    }
}
