/*
 * Handles the button callbacks of the special-attack panel: previewing a special on the stage
 * fighter, buying it with coins or diamonds, opening and closing the panel, and leaving for the
 * capsule screen. The clicked button's grandparent name ends in two digits that index
 * SpecialAttackFiller's SAInfos. A purchase debits the currency, marks the special as equipped in
 * GlobalVars, increments the power-up counter, logs an analytics event and tells each
 * equipped-icon widget to refresh. AvatarSwitcherStage reads Instance to tell whether this panel
 * is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Xml.Serialization;

public class SpecialAttackListener : MonoBehaviour {

    /// <summary>
    /// Equipped-slot widgets that OnChanged tells to refresh.
    /// </summary>
    [SerializeField]
    private List<UISpecialIconEquippedBase> _specialEquippedIcons;

    static SpecialAttackListener _instance;
    public static SpecialAttackListener Instance { get { return _instance; } }


    void Awake() {
        _instance = this;
    }


    // Game object references given on GUI callbacks
    SpecialAttackInfo GetSAInfo(GameObject go) {

        // The id sits on the button's grandparent, not on the clicked object itself.
        string i = go.transform.parent.parent.name;

        // Takes the last two characters, so a name ending in 04 gives id 4.
        string id = i.Substring(i.Length - 2, 2);
        int idInt = 0;
        // On a failed parse idInt stays 0 and only an error is logged, so the first entry is used.
        bool intParsed = Int32.TryParse(id, out idInt);
        if (!intParsed)
            Debug.LogError("could not parse " + i);

        SpecialAttackInfo saInfo = SpecialAttackFiller.Instance.SAInfos[idInt];

        // A special belonging to another champion only triggers feedback; it is still returned and
        // used by callers.
        if (saInfo.champion != GlobalVars.Instance.GetPlayerChampion()) {
            print("cannot load Special attack for unselected character");
            GlobalVars.Instance.ShowBalloonFeeback("cannot load Special attack for unselected character");
        }

        return saInfo;
    }

    // OnClick
    public void OnSelectSpecialAttack(GameObject go) {

        // 1. get Special Attack
        SpecialAttackInfo saInfo = GetSAInfo(go);

        // 2. invoke it
        if (AvatarSwitcherStage.Instance) {
            // Every type other than shield and power becomes a Special attack whose parameter is
            // the enum's integer value; the shield and power types both call ShowShieldFx instead.
            if (saInfo.specialType != Const.SpecialType.Special03_Shield && saInfo.specialType != Const.SpecialType.Special04_Power) {
                AvatarSwitcherStage.Instance.Player.Attack(Const.AttackType.Special, (int)saInfo.specialType);
            }else if (saInfo.specialType == Const.SpecialType.Special03_Shield) {
                AvatarSwitcherStage.Instance.Player._shieldCreator.ShowShieldFx();
            }else if (saInfo.specialType == Const.SpecialType.Special04_Power) {
                AvatarSwitcherStage.Instance.Player._shieldCreator.ShowShieldFx();
            }
            // The filler is told of the selection after the preview, whatever the type.
            SpecialAttackFiller.Instance.OnSelect(saInfo);
        }
    }

    public void OnBuySpecialAttack(GameObject go) {

        // 1. get Special Attack
        SpecialAttackInfo saInfo = GetSAInfo(go);
        // The special is previewed before the equipped and price checks, so it plays even when the
        // purchase stops early.
        OnSelectSpecialAttack(go);

        // 2. check if equipped
        if (GlobalVars.Instance.GetEquippedSpecials(saInfo.champion, saInfo.specialType)) {
            // An already-equipped special stops here, with no debit and no icon refresh.
            GlobalVars.Instance.ShowBalloonFeeback("already equipped");
            return;
        }

        // 3. Debit
        int priceC = saInfo.priceCoins;
        int priceD = saInfo.priceDiamonds;

        // Coins take precedence: a special priced in both is charged only coins, and one with
        // neither price goes straight to the refresh with nothing debited or equipped.
        if (priceC > 0) {
            // The balance is compared as ObscuredInt, the anti-cheat integer type from CodeStage.
            ObscuredInt prevCoins = (ObscuredInt)GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins);
            if (prevCoins < priceC) {
                // Insufficient funds return before any debit, so balance and equipped state stay
                // unchanged.
                EnergyBannerListener.Instance.OnNotEnoughCoins();
                return;
            }

            GlobalVars.Instance.DebitBalance(Const.CurrencyType.Coins, priceC);
            GlobalVars.Instance.SetEquippedSpecials(saInfo.champion, saInfo.specialType, true);
            GlobalVars.Instance.NumBuyPowerUps++;

            string eventName = "OnBuySpecialAttack";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add(saInfo.champion.ToString(), saInfo.specialType.ToString());
            parameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
            parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
            FlurryAnalytics.Instance().LogEvent(eventName, parameters, false);
        }
        else if (priceD > 0) {
            ObscuredInt prevDiawons = (ObscuredInt)GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds);
            if (prevDiawons < priceD) {
                EnergyBannerListener.Instance.OnNotEnoughDiamonds();
                return;
            }

            GlobalVars.Instance.DebitBalance(Const.CurrencyType.Diamonds, priceD);
            GlobalVars.Instance.SetEquippedSpecials(saInfo.champion, saInfo.specialType, true);
            GlobalVars.Instance.NumBuyPowerUps++;

            string eventName = "OnBuySpecialAttack";
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            parameters.Add(saInfo.champion.ToString(), saInfo.specialType.ToString());
            parameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
            parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
            FlurryAnalytics.Instance().LogEvent(eventName, parameters, false);
        }

        // Runs after a paid purchase and also after a click on a special with no price.
        OnChanged();
        TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.Special_Attacks);
    }

    public void OnChanged() {
        for (int i = 0; i < _specialEquippedIcons.Count; i++) {
            _specialEquippedIcons[i].OnChanged();
        }
    }

    public void OnCloseSpecialsPanel() {
        MainMenuListener.Instance.SpecialsGO.SetActive(false);
        ZoomController.Instance.ZoomOut();

        // remove free
        if ((int)GlobalVars.Instance.RoundId == Const.FreeSpecialAttacksRoundId) {
             // The free-specials text box belongs only to the round given by
             // FreeSpecialAttacksRoundId.
             TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.Special_Attacks_Free);
        }
 
    }

    public void OnOpenSpecialsPanel() {
        MainMenuListener.Instance.SpecialsGO.SetActive(true);
        ZoomController.Instance.ZoomIn();

        // In the free round the free-specials box is shown; in later rounds the general box
        // appears until GlobalVars records it as shown.
        if ((int)GlobalVars.Instance.RoundId == Const.FreeSpecialAttacksRoundId) {
            TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.Special_Attacks_Free);
        }
        else if (!GlobalVars.Instance.GetShownTextBox(Const.TextBoxType.Special_Attacks) && GlobalVars.Instance.RoundId > Const.FreeSpecialAttacksRoundId) {
            TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.Special_Attacks);
        }
    }

    // OnClick
    public void OnCapsule() {

        // Hides the stage, this panel's parent, the energy screen and the main menu before showing
        // the capsule view.
        StageListener.Instance.transform.parent.gameObject.SetActive(false);
        transform.parent.gameObject.SetActive(false);
        EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive(false);
        MainMenuListener.Instance.transform.parent.gameObject.SetActive(false);
        MainMenuListener.Instance.CapsuleGO.SetActive(true);
    }
}
