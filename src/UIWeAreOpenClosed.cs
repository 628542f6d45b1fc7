/*
 * Singleton panel that shows the open or the closed title, description and button depending on
 * whether the capsule machine is locked. It re-reads the lock state on enable, or when
 * NeedsRefresh is set, once player prefs are loaded. OnOK either spins the open machine or, when
 * it is locked, reopens it for reopenDiamondCost diamonds.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIWeAreOpenClosed : MonoBehaviour
{

    public GameObject titleOpenGO;
    public GameObject titleClosedGO;

    public GameObject descOpenGO;
    public GameObject descClosedGO;

    public GameObject btnOpenGO;
    public GameObject btnClosedGO;

    private bool bNeedsRefresh;

    public ObscuredInt reopenDiamondCost = 1;

    private static UIWeAreOpenClosed _instance;
    public static UIWeAreOpenClosed Instance { get { return _instance; } }

    /// <summary>
    /// Write-only; other scripts set it so the next Update redraws from the stored lock flag.
    /// </summary>
    public bool NeedsRefresh
    {
        set
        {
            bNeedsRefresh = value;
        }
    }

    void Awake()
    {
        _instance = this;
    }
    void OnEnable()
    {
        bNeedsRefresh = true;
    }
    void Update()
    {
        if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs) {
            bNeedsRefresh = false;
            OnSetLocked(GlobalVars.Instance.CapsuleMachineLocked);
        }
    }
    public void OnSetLocked(bool bLocked)
    {
        titleOpenGO.SetActive(!bLocked);
        descOpenGO.SetActive(!bLocked);
        btnOpenGO.SetActive(!bLocked);

        titleClosedGO.SetActive(bLocked);
        descClosedGO.SetActive(bLocked);
        btnClosedGO.SetActive(bLocked);
    }
    public void OnOK()
    {
        if (!GlobalVars.Instance.CapsuleMachineLocked) {
            // Hides this panel, then starts a spin.
            gameObject.SetActive(false);
            CapsuleMachine.Instance.Spin();
        } else {
            // if we have notenough diamonds show the TextBoxMgr window
            if (GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds) < reopenDiamondCost) {
                // With too few diamonds, for example 0 against a cost of 1, only the text box is
                // shown and nothing else changes.
                TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.NotEnoughDiamonds);
            } else // otherwise, debit the diamonds and reset the capsulemachine
            {
                //SEND TO FLURRY
                var spinEventName = "CapsuleMachine-ReopenWithDiamonds";
                var spinEventParams = new Dictionary<string, string>();
                spinEventParams.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
                spinEventParams.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
                spinEventParams.Add("NumSpinsGlobal", GlobalVars.Instance.CapsuleMachineNumSpinsGlobal.ToString());
                spinEventParams.Add("CurrencyDiamonds", GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds).ToString());
                spinEventParams.Add("CurrencyCoins", GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins).ToString());
                // The event is logged before the debit, so the diamond balance it reports is the
                // balance before paying.
                FlurryAnalytics.Instance().LogEvent(spinEventName, spinEventParams, false);

                // Cancels the scheduled reopen notification, as the machine reopens now.
                NotificationMgr.CancelScheduledLocalNotification(BOTNotifications.GetCapsuleReopenId());

                GlobalVars.Instance.DebitBalance(Const.CurrencyType.Diamonds, reopenDiamondCost);

                // Resetting spins, unlocking and flagging a refresh repeats what the wait timer
                // does when its countdown ends.
                CapsuleMachine.Instance.NumSpins = 0;

                GlobalVars.Instance.CapsuleMachineLocked = false;
                // The next Update then switches the panel to the open layout.
                this.NeedsRefresh = true;
            }
        }
    }
}
