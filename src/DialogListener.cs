/*
 * Handles the dialog's OK and share buttons. OK first pages through the current dialog sequence.
 * Once the sequence is finished, it either opens the get-more-energy screen when no energy bars
 * are left, or routes by the current dialog type to a fight, a store, the stage, upgrades, a free
 * diamond, an event or the capsule machine. Starting a fight runs the LoadGame coroutine, which
 * charges energy from a set round on, hides the menu and store screens and then starts the game.
 * The bGameStartInitiated flag stays set while that coroutine runs, so repeated OK presses are
 * ignored while a start is pending.
 */
using UnityEngine;
using System.Collections;
using static Const;

public class DialogListener : MonoBehaviour
{
    [SerializeField]
    GameObject toyStoreGO;
    [SerializeField]
    GameObject eventSelectGO;
    [SerializeField]
    GameObject stageGO;
    [SerializeField]
    GameObject myToysGO;
    /// <summary>
    /// Set at the start of LoadGame and cleared when it either starts the game or stops for lack of
    /// energy. While it is set, OnOK returns early, so a double tap during the energy-removal wait
    /// cannot launch a second LoadGame.
    /// </summary>
    bool bGameStartInitiated = false;

    public bool IsGameStartInitiated
    {
        get { return bGameStartInitiated; }
    }


    public void OnOK()
    {
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

        // A sequence of several pages advances one page per press; the routing below runs only on
        // a press made after the last page.
        if (!DialogController.Instance.FinishedSequence())
        {
            DialogController.Instance.NextPage();
        }
        else
        {
            // The level-up free-diamond dialog is exempt, so it still pays out at zero energy.
            // Every other finished dialog shows the energy screen instead of acting when
            // EnergyBarsCount is 0, and HideAll is not called on that path.
            if (DialogController.Instance.CurrentDialog != Const.DialogType.D13_LevelUpFreeDiamonds && GlobalVars.Instance.EnergyBarsCount == 0)
            {
                EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive(true);
            }
            else
            {
                switch (DialogController.Instance.CurrentDialog)
                {
                    case Const.DialogType.D00_ProveYouCanFight:
                    case Const.DialogType.D00_ProveYouCanFight_1:
                        StartCoroutine(LoadGame());
                        break;
                    // Besides starting the fight, this variant removes the text box about fights
                    // consuming battery.
                    case Const.DialogType.D00_ProveYouCanFight_2:
                        TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.FightsConsumeBattery);
                        StartCoroutine(LoadGame());
                        break;
                    case Const.DialogType.D01_BuyAToy:
                        DialogController.Instance.HideAll();
                        LoadToyStore();
                        break;
                    case Const.DialogType.D02_NowItsForReal:
                        StartCoroutine(LoadGame());
                        break;
                    case Const.DialogType.D03_SeeUpgradesIncreaseStats:
                       DialogController.Instance.HideAll();
                        LoadStage();
                        break;
                    // Both dialogs open the stage and then its upgrade view through LoadUpgrade.
                    case Const.DialogType.D03_YouNeedUpgrades:
                    case Const.DialogType.D11_GetUpgradesOrBeatenAgain:
                        DialogController.Instance.HideAll();
                        LoadUpgrade();
                        break;
                    case Const.DialogType.D06_TryANewSKin:
                    case Const.DialogType.D12_TryAMorePowerfulSkin:
                        DialogController.Instance.HideAll();
                        LoadStage();
                        break;
                    case Const.DialogType.D13_LevelUpFreeDiamonds:
                        DialogController.Instance.HideAll();
                        GetFreeDiamond();
                        break;
                    // The dialog is not hidden here; starting the event is handed to
                    // EventSelectListener.
                    case Const.DialogType.D14_LetsSeeWhatYouAreMadeOf:
                        EventSelectListener.Instance.StartEvent();
                        break;
                    case Const.DialogType.DXX_FightBB:
                    case Const.DialogType.DXX_FightDuo:
                    case Const.DialogType.DXX_FightQuad:
                        EventSelectListener.Instance.StartEvent();
                        break;
                    case Const.DialogType.DXX_FreeSamurai:
                       DialogController.Instance.HideAll();
                        // There are three outcomes. Once round 6 is reached, only the dialog hide
                        // happens. If the Samurai is not yet purchased, the my-toys screen opens.
                        // Otherwise the stage opens.
                        if (GlobalVars.Instance.ReachedRoundId == (int)Const.RoundId.R05_Round6)
                        {
                            //You cant play event again, next will be premium events. 
                        }
                        else if (!GlobalVars.Instance.GetTBIsPurchased(Const.Champion.Samurai))
                        {
                            LoadMyToys();
                        }
                        else
                        {
                            LoadStage();
                        }
                        break;
                    case Const.DialogType.DXX_CapsuleMachine:
                        DialogController.Instance.HideAll();
                        // Activates the capsule machine's parent object, so its whole container
                        // becomes visible.
                        CapsuleMachine.Instance.transform.parent.gameObject.SetActive(true);
                        break;

                    // A dialog type with no case here is only hidden and logged as an error.
                    default:
                        DialogController.Instance.HideAll();
                        Debug.LogError("case not implemented for " + DialogController.Instance.CurrentDialog.ToString());
                        break;
                }
            }
        }
    }

    public void OnSHARELevelUp()
    {
        DialogController.Instance.HideAll();
        GlobalVars.Instance.OnFacebookShareLevelUp();
    }

    /// <summary>
    /// Unlike OnSHARELevelUp, this goes through the HUD's share and also logs an analytics event.
    /// </summary>
    public void OnSHARE()
    {
        DialogController.Instance.HideAll();
        HudListener.Instance.OnShare();
        FlurryAnalytics.Instance().LogEvent("LEVELUP-OnShare");
    }

    IEnumerator LoadGame()
    {
        bGameStartInitiated = true;

        // Energy is charged only from MinRoundToConsumeEnergy on. Example: with a cost of 2 and 1
        // bar, a balloon is shown, the flag is cleared and the coroutine ends. With a cost of 2
        // and 3 bars, 2 bars are removed, the player champion's life bar is reset to FightersLife,
        // and the game starts after EnergyRemoveBarWaitTime.
        if (GlobalVars.Instance.RoundId >= Const.MinRoundToConsumeEnergy)
        {
            int energyCost = EventSelectController.Instance.GetSelectedEventEnergyCost();
            if (energyCost > GlobalVars.Instance.EnergyBarsCount)
            {
                print("not enough energy!");
                GlobalVars.Instance.ShowBalloonFeeback("not enough energy!");
                bGameStartInitiated = false;
                yield break;
            }
            GlobalVars.Instance.RemoveBars(energyCost);
            GlobalVars.Instance.SetLifeBar(GlobalVars.Instance.GetPlayerChampion(), Const.FightersLife);
            yield return new WaitForSeconds(Const.EnergyRemoveBarWaitTime);
        }

        // The main menu, currency store, stage and toy store are all switched off and dialogs
        // hidden before StartGame. The flag is cleared only after that.
        MainMenuListener.Instance.transform.parent.gameObject.SetActive(false);
        MainMenuListener.Instance.CurrencyStoreGO.SetActive(false);
        stageGO.SetActive(false);
        toyStoreGO.SetActive(false);
        DialogController.Instance.HideAll();
        GlobalVars.Instance.StartGame();        
        bGameStartInitiated = false;
    }


    /// <summary>
    /// Preselects the Aztec champion's data before showing the toy store.
    /// </summary>
    void LoadToyStore()
    {
        GlobalVars.Instance.SetSelectedTBDataByChampion(Const.Champion.Aztec);
        toyStoreGO.SetActive(true);
    }

    /// <summary>
    /// The stage is activated first, and only then is OnUpgrade called on its listener.
    /// </summary>
    void LoadUpgrade()
    {
        LoadStage();
        StageListener.Instance.OnUpgrade();
    }

    /// <summary>
    /// Shared by the stage and upgrade paths. The avatar switcher fits the selected champion after
    /// the stage object is active.
    /// </summary>
    void LoadStage()
    {
        stageGO.SetActive(true);
        AvatarSwitcherStage.Instance.FitSelectedChampion();
    }

    void LoadMyToys()
    {
        myToysGO.SetActive(true);
        AvatarSwitcherStage.Instance.FitSelectedChampion();
    }

    /// <summary>
    /// Credits exactly one diamond. It is reached only from the level-up dialog, which skips the
    /// zero-energy check.
    /// </summary>
    void GetFreeDiamond()
    {
        GlobalVars.Instance.CreditBalance(Const.CurrencyType.Diamonds, 1);
    }
}
