/*
 * Shows the countdown until the locked capsule machine reopens. It recalculates on enable and then
 * once per second of unscaled time, once player prefs are loaded. When the wait is over, it resets
 * the spin count, unlocks the machine and asks UIWeAreOpenClosed to refresh.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UILabelCapsuleMachineWaitTimer : MonoBehaviour
{
    private UILabel label;
    private bool bNeedsRefresh;

    private float t;
    private float updatePeriod = 1; // seconds

    void Awake()
    {
        label = GetComponent<UILabel>();
    }
    void OnEnable()
    {
        bNeedsRefresh = true;
    }
    void Update()
    {
        // The timer advances only while timeScale is above zero, so a paused game stops the
        // periodic refresh.
        if (Time.timeScale > float.Epsilon) {
            t += Time.unscaledDeltaTime;
            if (t >= updatePeriod) {
                t = 0;
                bNeedsRefresh = true;
            }
        }
        if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs) {
            Refresh();
        }
    }
    private void Refresh()
    {
        bNeedsRefresh = false;

        // Remaining seconds are the wait time minus the whole seconds since the machine locked.
        ObscuredInt timeToWait = (int)Const.CapsuleMachineWaitTime - (int)(GlobalVars.Instance.CurrentTime - GlobalVars.Instance.CapsuleMachineLockedTime).TotalSeconds;
        if (timeToWait <= 0) {
            CapsuleMachine.Instance.NumSpins = 0;

            GlobalVars.Instance.CapsuleMachineLocked = false;
            UIWeAreOpenClosed.Instance.NeedsRefresh = true;

        } else {
            // For example, 475 seconds left gives m 7 and s 55, shown as 07:55 followed by the
            // localized minutes word.
            ObscuredInt s = timeToWait % 60;
            ObscuredInt m = timeToWait / 60;
            label.text = LocalizationMgr.Instance.GetTextValue("Capsule.Desc.ComeBack") + "\n";
            label.text += m.ToString("00") + ":" + s.ToString("00") + " " + LocalizationMgr.Instance.GetTextValue("Button.Min");
        }
    }
    public ObscuredInt TimeToWait()
    {
        return (int)Const.CapsuleMachineWaitTime - (int)(GlobalVars.Instance.CurrentTime - GlobalVars.Instance.CapsuleMachineLockedTime).TotalSeconds;
    }
}
