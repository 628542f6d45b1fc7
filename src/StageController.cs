/*
 * Switches the stage screen between the character brief, reskin and upgrade panels, and keeps the
 * avatar-switch arrows and a reskin tutorial arrow in step with them. On enable it may open a
 * buy-toy or buy-upgrade popup, then resets to the brief panel. Panel changes set a refresh flag,
 * which Update applies only once GlobalVars has loaded player prefs.
 */
using UnityEngine;

public class StageController : MonoBehaviour {

    [SerializeField]
    GameObject nextArrowGO;
    [SerializeField]
    GameObject prevArrowGO;

    [SerializeField]
    GameObject _characterBriefContainerGO;
    [SerializeField]
    GameObject _reskinContainerGO;
    [SerializeField]
    GameObject _upgradeContainerGO;


    /// <summary>
    /// Set by the reskin and upgrade panel toggles and cleared in Refresh.
    /// </summary>
    bool bNeedsRefresh = false;

    [SerializeField]
    GameObject tutorialArrowReskinGO;

    
    [SerializeField]
    UIGrid _scrollViewGrid;

    static StageController _instance;
    public GameObject ReskinContainerGO { get { return _reskinContainerGO; } }
    public GameObject UpgradeContainerGO { get { return _upgradeContainerGO; } }
    public static StageController Instance { get { return _instance; } }
    public UIGrid ScrollViewGrid { get { return _scrollViewGrid; } }

    void Awake() {
        _instance = this;
    }

    void OnEnable() {

        // A popup is considered only when allowed, past round 4, and while no popup screen is
        // already showing.
        if (Const.CanShowBuyPopups && GlobalVars.Instance.RoundId > 4 && !EnergyBannerListener.Instance.ShowingPopupScreen()) {

            // A positive cancel count postpones the popup: a count of 2 is only lowered to 1 on
            // this enable, and the popup is tried again once it reaches 0.
            if (Const.BuyPopupCancelCount == 0) {

                // Cleared before the checks, so this code tries the popup once until the flag is
                // set true again.
                Const.CanShowBuyPopups = false;

                ToyBoxData td;
                UpgradeData ud;

                // A toy offer wins over an upgrade offer, and each replaces the energy screen.
                if (GlobalVars.Instance.CanBuyToy(out td)) {
                    EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive(false);
                    EnergyBannerListener.Instance.GetMoreToysScreen.SetActive(true);
                }
                else if (GlobalVars.Instance.CanBuyUpgrade(out ud)) {
                    EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive(false);
                    EnergyBannerListener.Instance.GetMoreUpgradesScreen.SetActive(true);
                }
            }

            if (Const.BuyPopupCancelCount > 0)
                Const.BuyPopupCancelCount--;
        }

        // Each enable starts on the brief panel with reskin and upgrade hidden.
        ShowReskinPanel(false);
        HideUpgradePanel();
        TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.Stage_CanUpgrade);
    }

    void OnDisable() {
        AttachFx.DestroyAllFx();
        TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.Stage_CanUpgrade);
    }

    void Update() {

        UpdateReskinTutorialArrow();

        if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs) {
            Refresh();
        }
    }

    public void ShowReskinPanel(bool bShow) {
        // The brief and reskin panels are always set to opposite states.
        _characterBriefContainerGO.SetActive(!bShow);
        _reskinContainerGO.SetActive(bShow);
        bNeedsRefresh = true;
    }

    public void HideUpgradePanel() {
        _characterBriefContainerGO.SetActive(true);
        _upgradeContainerGO.SetActive(false);
        bNeedsRefresh = true;
    }

    public void ShowUpgradePanel() {
        _characterBriefContainerGO.SetActive(false);
        _reskinContainerGO.SetActive(false);
        _upgradeContainerGO.SetActive(true);
        // Arrows are updated right away here rather than through the refresh flag.
        UpdateUI();
    }

    // --------
    void UpdateReskinTutorialArrow() {

        // only show if
        // 1. not showing already
        // 2. shown dialog
        // 3. first default reskin panel is active
        bool reskined = true;
        // Without a MaterialChanger the fighter counts as reskinned, so the arrow stays hidden.
        if (AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>()) {
            reskined = AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>().CurrentReskinId != 0;
        }
        
        // The arrow shows only after the skin dialog has been seen, while the reskin panel is
        // closed and skin id 0 is still in use.
        bool showArrow = DialogController.Instance.HasShownDialog(Const.DialogType.D06_TryANewSKin)
            && !_reskinContainerGO.activeInHierarchy && !reskined;

        tutorialArrowReskinGO.SetActive(showArrow);
    }
    // --------

    void UpdateUI() {
        bool reskinActive = _reskinContainerGO.activeInHierarchy;
        bool upgradeActive = _upgradeContainerGO.activeInHierarchy;
        // Switch arrows appear only when GlobalVars allows changing character and neither side
        // panel is open.
        bool showArrows = GlobalVars.Instance.CanChangeCharacter() && !reskinActive && !upgradeActive;

        nextArrowGO.SetActive(showArrows);
        prevArrowGO.SetActive(showArrows);
    }

    void Refresh() {
        bNeedsRefresh = false;
        UpdateUI();
    }
}
