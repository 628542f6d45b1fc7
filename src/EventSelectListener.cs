/*
 * Handles the event-select buttons: refilling a champion's life bar for coins, changing
 * difficulty, cancelling, and the play path, which passes through popups and dialogs before
 * StartEvent. StartEvent launches LoadEventDefault, which spends energy where the round requires
 * it, waits, hides the screen and calls GlobalVars.StartGame. bGameStartInitiated stays raised
 * while that coroutine runs. Every public handler except OnCapsule returns early while the flag is
 * set, so taps during the start are ignored. Most handlers also log an analytics event with round
 * ids and, for play-related ones, the difficulty and champion.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class EventSelectListener : MonoBehaviour {

    bool bGameStartInitiated = false;
    public bool IsGameStartInitiated
    {
        get
        {
            return bGameStartInitiated;
        }
    }


    private static EventSelectListener _instance;
    public static EventSelectListener Instance
    {
        get
        {
            return _instance;
        }
    }
    void Awake()
    {
        _instance = this;
    }


    public void OnSwitchCharacter(GameObject caller)
    {
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnSwitchCharacter");
            return;
        }

        // The caller must carry a UICharacterSwitcherBtn; switcher 0 is always refused below, as
        // is any champion whose life bar already equals FightersLife.
        UICharacterSwitcherBtn btn = caller.GetComponent<UICharacterSwitcherBtn>();

        //special cases... player try to pick a full character where he is already in the last bar
        if (btn.switcherId == 0 || GlobalVars.Instance.GetLifeBar(btn.champion) == Const.FightersLife)
        {
            // Ids 0 to 4 each have their own already-full text box; any other id returns without
            // showing one.
            switch (btn.switcherId)
            {
                case 0:
                    TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.LifeRefill_AlreadyFull01);
                    break;
                case 1:
                    TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.LifeRefill_AlreadyFull02);
                    break;
                case 2:
                    TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.LifeRefill_AlreadyFull03);
                    break;
                case 3:
                    TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.LifeRefill_AlreadyFull04);
                    break;
                case 4:
                    TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.LifeRefill_AlreadyFull05);
                    break;
            }

            return;
        }

        //early exit if not enough gold
        if (GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins) < GlobalVars.Instance.GetRefillLifeBarCost(Const.CurrencyType.Coins))
        {
            print("not enough coins");
            TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.NotEnoughCoins);   
            return;
        }

        // Coins are debited only after the balance check above passes; the life bar is filled
        // before the debit, then the button redraws.
        GlobalVars.Instance.SetLifeBar(btn.champion, Const.FightersLife);
        GlobalVars.Instance.DebitBalance(Const.CurrencyType.Coins, GlobalVars.Instance.GetRefillLifeBarCost(Const.CurrencyType.Coins));
        btn.Refresh();

        //Flurry Analytics - Log Switch Character event
        {
            String eventName = "EVENTSELECT-OnRefillCharacter";
            Dictionary<String, String> parameters = new Dictionary<string, string>();
            parameters.Add("champion", btn.champion.ToString());
            parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
            FlurryAnalytics.Instance().LogEvent(eventName, parameters);
        }
    }

    public void OnPlay()
    {
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlay");
            return;
        }

        //Flurry Analytics - Log play confirmation event
        {
            String eventName = "EVENTSELECT-OnPlayConfirmation";
            Dictionary<String, String> parameters = new Dictionary<string, string>();
            parameters.Add("Difficulty", GlobalVars.Instance.Difficulty.ToString());
            parameters.Add("champion", GlobalVars.Instance.SelectedTBData.champion.ToString());
            parameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
            parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
            FlurryAnalytics.Instance().LogEvent(eventName, parameters);
        }


        // Checks run in order and only the first match acts. No energy opens the get-more-energy
        // screen; otherwise the order is the extreme-difficulty popup, the refill popup, a
        // one-time round dialog, the Facebook prompt, and StartEvent. The round dialog is shown by
        // the ShowMultipleOpponentsDialog call itself, so its branch is empty.
        if (GlobalVars.Instance.EnergyBarsCount == 0)
        {
            //show get more energy aternathives pls
            EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive(true);
        }
        else
        {
            // Relies on harder difficulties sorting at or after Extreme in the enum; the counter
            // rises each time, so the popup stops once it reaches MaxExtremeDifficultyPopups.
            if (GlobalVars.Instance.Difficulty >= Const.Difficulty.Extreme
                && (GlobalVars.Instance.NumExtremeDifficultyPopups < Const.MaxExtremeDifficultyPopups))
            {
                GlobalVars.Instance.NumExtremeDifficultyPopups++;
                EventSelectController.Instance.DifficultyPopup.SetActive(true);
            }
            else if (GlobalVars.Instance.CanShowSwitcher())
            {
                EventSelectController.Instance.RefillLifeBarsPopup.SetActive(true);
            }
            else if(ShowMultipleOpponentsDialog())
            {

            }
            else
            {
                // The pre-login flag is cleared before the prompt is shown, and this branch does
                // not start the event.
                if (FacebookMgr.Instance != null && FacebookMenuListener.Instance != null && !FacebookMgr.Instance.GetFacebookLoginStatus() && FacebookMenuListener.Instance.GetCanShowPreLoginFB())
                {
                    FacebookMenuListener.Instance.SetCanShowPreLoginFB(false);
                    FacebookMenuListener.Instance.TryShowFacebookNotSignedOnProgressionMap();
                }
                else
                StartEvent();
            }
        }
    }

    public void OnPlayCancel()
    {
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlayCancel");
            return;
        }

        //Flurry Analytics - Log play cancel event
        {
            String eventName = "EVENTSELECT-OnPlayCancel";
            Dictionary<String, String> parameters = new Dictionary<string, string>();
            parameters.Add("Difficulty", GlobalVars.Instance.Difficulty.ToString());
            parameters.Add("champion", GlobalVars.Instance.SelectedTBData.champion.ToString());
            parameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
            parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
            FlurryAnalytics.Instance().LogEvent(eventName, parameters);
        }


        // Both popups are hidden whichever one was open; energy and difficulty are left untouched.
        EventSelectController.Instance.DifficultyPopup.SetActive(false);
        EventSelectController.Instance.RefillLifeBarsPopup.SetActive(false);
    }

    public void OnPlayConfirmation()
    {

        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnPlayCancel");
            return;
        }

        //Flurry Analytics - Log play confirmation event
        {
            String eventName = "EVENTSELECT-OnPlayConfirmation";
            Dictionary<String, String> parameters = new Dictionary<string, string>();
            parameters.Add("Difficulty", GlobalVars.Instance.Difficulty.ToString());
            parameters.Add("champion", GlobalVars.Instance.SelectedTBData.champion.ToString());
            parameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
            parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
            FlurryAnalytics.Instance().LogEvent(eventName, parameters);
        }


        // From the difficulty popup this swaps to the refill popup when the switcher may be shown;
        // confirming while the refill popup is already open falls through to the start path.
        if (GlobalVars.Instance.CanShowSwitcher() && !EventSelectController.Instance.RefillLifeBarsPopup.activeInHierarchy)
        {
            EventSelectController.Instance.DifficultyPopup.SetActive(false);
            EventSelectController.Instance.RefillLifeBarsPopup.SetActive(true);
        }
        else
        {
            // A one-time round dialog takes priority: the difficulty popup closes and the event is
            // not started on this call.
            if (ShowMultipleOpponentsDialog())
            {
                EventSelectController.Instance.DifficultyPopup.SetActive(false);
                return;
            }

            EventSelectController.Instance.RefillLifeBarsPopup.SetActive(false);
            StartEvent();
        }
    }

    /// <summary>
    /// Rounds 9, 12 and 70 each own a dialog shown once; returns true only on the call that shows
    /// it, telling callers to stop.
    /// </summary>
    private bool ShowMultipleOpponentsDialog()
    {
        if (GlobalVars.Instance.RoundId == 9 && !DialogController.Instance.HasShownDialog(Const.DialogType.DXX_FightBB))
        {
            DialogController.Instance.ShowDialog(Const.DialogType.DXX_FightBB, Const.DialogStyle.AutoDetect);
            return true;
        }

        if (GlobalVars.Instance.RoundId == 12 && !DialogController.Instance.HasShownDialog(Const.DialogType.DXX_FightDuo))
        {
            DialogController.Instance.ShowDialog(Const.DialogType.DXX_FightDuo, Const.DialogStyle.AutoDetect);
            return true;
        }

        if (GlobalVars.Instance.RoundId == 70 && !DialogController.Instance.HasShownDialog(Const.DialogType.DXX_FightQuad))
        {
            DialogController.Instance.ShowDialog(Const.DialogType.DXX_FightQuad, Const.DialogStyle.AutoDetect);
            return true;
        }

        return false;
    }

    public void OnChangeDifficulty(GameObject caller)
    {
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring OnChangeDifficulty");
            return;
        }

        UIButtonDifficulty button = caller.GetComponent<UIButtonDifficulty>();
        button.GetComponent<AudioSource>().PlayOneShot(button.changeSfx);

        // Setting the difficulty and then calling OnChanged recomputes the game mode and refreshes
        // the selected-event labels.
        GlobalVars.Instance.Difficulty = button.Difficulty;
        EventSelectController.Instance.OnChanged();

        // Any skill-level text box still on screen is removed once a difficulty is picked.
        TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.Skill_Level);

        //Flurry Analytics - Log difficulty change event
        {
            String eventName = "EVENTSELECT-OnChangeDifficulty";
            Dictionary<String, String> parameters = new Dictionary<string, string>();
            parameters.Add("Difficulty", GlobalVars.Instance.Difficulty.ToString());
            parameters.Add("champion", GlobalVars.Instance.SelectedTBData.champion.ToString());
            parameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
            parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
            FlurryAnalytics.Instance().LogEvent(eventName, parameters);
        }
    }

    //called when user clicks on capsule
    public void OnCapsule()
    {
        //deactivate myself
        transform.parent.gameObject.SetActive(false);

        //hide get more lifebars screen...
        EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive(false);

        //hide main menu container and show the capsule
        MainMenuListener.Instance.transform.parent.gameObject.SetActive(false);
        MainMenuListener.Instance.CapsuleGO.SetActive(true);
    }

    public void StartEvent()
    {
        if (IsGameStartInitiated)
        {
            print("game start already initiated, ignoring StartEvent");
            return;
        }


        // Only the four fight modes start the coroutine; any other mode logs an error, while the
        // StartEvent analytics event below is logged either way.
        switch (EventSelectController.Instance.SelectedGameMode)
        {
            case Const.GameMode.Survival:
            case Const.GameMode.DuoFight:
            case Const.GameMode.TrioFight:
            case Const.GameMode.QuartetFight:
                // StartCoroutine runs LoadEventDefault up to its first yield at once, so
                // bGameStartInitiated is already set when this call returns.
                StartCoroutine(LoadEventDefault());
                break;
            default:
                Debug.LogError("undefined GameMode " + EventSelectController.Instance.SelectedGameMode.ToString());
                break;
        }

        //Flurry Analytics - Log start event
        {
            String eventName = "EVENTSELECT-StartEvent";
            Dictionary<String, String> parameters = new Dictionary<string, string>();
            parameters.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
            parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
            FlurryAnalytics.Instance().LogEvent(eventName, parameters);
        }
    }

    IEnumerator LoadEventDefault()
    {
        // Set before the energy check; cleared again on both exits.
        bGameStartInitiated = true;
        // Rounds below MinRoundToConsumeEnergy skip both the energy cost and the wait, and start
        // at once.
        if (GlobalVars.Instance.RoundId >= Const.MinRoundToConsumeEnergy)
        {
            // With a cost of 1, zero bars refuses the start, shows a feedback balloon and lowers
            // the flag again.
            int energyCost = EventSelectController.Instance.GetSelectedEventEnergyCost();

            //check for energy
            if (energyCost > GlobalVars.Instance.EnergyBarsCount)
            {
                print("not enough energy!");
                GlobalVars.Instance.ShowBalloonFeeback("not enough energy!");
                bGameStartInitiated = false;
                yield break;
            }

            // Spending energy also refills the player's champion to full life; during the wait the
            // raised flag keeps the other handlers out.
            GlobalVars.Instance.RemoveBars(energyCost);
            GlobalVars.Instance.SetLifeBar(GlobalVars.Instance.GetPlayerChampion(), Const.FightersLife);

            yield return new WaitForSeconds(Const.EnergyRemoveBarWaitTime);
        }

        //deactivate container
        transform.parent.gameObject.SetActive(false);
        // Open dialogs are hidden along with the container before the game starts.
        DialogController.Instance.HideAll();

        //enable BattleField only

        GlobalVars.Instance.StartGame();

        // The flag drops only after StartGame returns, so handlers stay blocked for the whole
        // start.
        bGameStartInitiated = false;
    }
}
