/*
 * Drives a slider from the level progress in GlobalVars, checking about once a second and on each
 * enable. When progress reaches 1, it also raises the level itself and keeps the excess. It then
 * logs a level-up analytics event and shows the level-up dialog if a DialogController exists. This
 * component therefore changes the level, not just displays it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UISliderLevel : MonoBehaviour {

    private UISlider _slider;
    private bool bNeedsRefresh = false;
    float t, updatePeriod = 1.0f;
    float cachedLvlProgress = -1;

    void Awake()
    {
        _slider = gameObject.GetComponent<UISlider>();
    }

    void OnEnable()
    {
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

        if (bNeedsRefresh && GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        bNeedsRefresh = false;

        if (cachedLvlProgress != GlobalVars.Instance.LevelProgress)
        {
            cachedLvlProgress = GlobalVars.Instance.LevelProgress;

            //if needs to level up...
            if (cachedLvlProgress >= 1)
            {
                // Only one level is gained per refresh: a progress of 2.5 becomes one level up
                // with 1.5 left. Since 1.5 differs from the cached 2.5, the next periodic refresh
                // grants another level and leaves 0.5.
                GlobalVars.Instance.Level++;
                // The progress past 1 carries over into the new level.
                GlobalVars.Instance.LevelProgress = (cachedLvlProgress > 1) ? (cachedLvlProgress - 1) : 0;

                //Flurry Analytics - Log Level Up event
                { 
                    String eventName = "LevelUP";
                    Dictionary<String, String> parameters = new Dictionary<string,string>();
                    parameters.Add("lvl", GlobalVars.Instance.Level.ToString());
                    FlurryAnalytics.Instance().LogEvent(eventName, parameters);
                }
                

                if (DialogController.Instance)
                {
                    DialogController.Instance.ShowDialog(Const.DialogType.D13_LevelUpFreeDiamonds, Const.DialogStyle.LevelUp);
                }
            }

            // The slider takes the stored progress after any carry-over, not the cached value.
            _slider.value = GlobalVars.Instance.LevelProgress;
        }
        
    }

}
