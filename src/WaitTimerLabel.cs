/*
 * Labels the energy button: with all energy bars full it shows a localized go-fight text,
 * otherwise a countdown to the next bar. The text is recomputed about once a second while the time
 * scale is above zero.
 */
using UnityEngine;
using System;

public class WaitTimerLabel : MonoBehaviour {

    private UILabel label;
    private bool bNeedsRefresh = false;
    float t, updatePeriod = 1.0f;

    void Awake()
    {
        label = gameObject.GetComponent<UILabel>();
        bNeedsRefresh = true;
    }

    void Update()
    {
        if (Time.timeScale > Mathf.Epsilon)
        {
            t += Time.unscaledDeltaTime;
            if (t >= updatePeriod)
            {
                t = 0;
                bNeedsRefresh = true;
            }
        }

        if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        bNeedsRefresh = false;

        if (GlobalVars.Instance.EnergyBarsCount == Const.EnergyMaxBars)
        {
            label.text = LocalizationMgr.Instance.GetTextValue("Button.GoFight");
        }
        else
        {
            int totalTime = (int)Const.EnergyBarRefillTime;
            int time = 0;
            int min, sec;

            TimeSpan ts = GlobalVars.Instance.CurrentTime - GlobalVars.Instance.EnergyUsedTime;
            // Remaining seconds are the refill time minus the time since energy was last used; if
            // the refill time were 300 with 75 seconds elapsed, 225 remain and show as 3 min 45
            // sec.
            time = totalTime - (int)ts.TotalSeconds;

            sec = time % 60;
            min = time/60;

            label.text = LocalizationMgr.Instance.GetTextValue("Button.Wait") + ": ";
            // The minutes part is left out under one minute, so 45 seconds shows only the seconds
            // part.
            if (min > 0)
                label.text += min + " " + LocalizationMgr.Instance.GetTextValue("Button.Min") + " ";

            label.text += sec + " " + LocalizationMgr.Instance.GetTextValue("Button.Sec");
        }
    }

}
