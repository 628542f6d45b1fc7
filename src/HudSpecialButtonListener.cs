/*
 * Keeps the HUD's current special selection and refreshes every special icon when it changes.
 * Awake registers the static instance and collects the selected and equipped icons from the
 * container, inactive ones included. On enable it picks the first equipped special; presses
 * arriving from HudSpecialButton then change the selection. Icons read SelectedSpecial back
 * through Instance during their refresh.
 */
using UnityEngine;
using SmartLocalization;
using System.Collections.Generic;

public class HudSpecialButtonListener : MonoBehaviour
{
    Const.SpecialType selectedSpecial;
    public Const.SpecialType SelectedSpecial
    {
        get { return selectedSpecial; }
    }

    static HudSpecialButtonListener _instance;
    public static HudSpecialButtonListener Instance
    {
        get { return _instance; }
    }


    public GameObject specialBtnsContainerGO;
    UISpecialIconSelected[] selectedIcons;
    UISpecialIconEquippedBase[] equippedIcons;

    void Awake()
    {
        // Instance is set only here, so icons that refresh before this Awake see no listener.
        _instance = this;

        selectedIcons = specialBtnsContainerGO.GetComponentsInChildren<UISpecialIconSelected>(true);
        equippedIcons = specialBtnsContainerGO.GetComponentsInChildren<UISpecialIconEquippedBase>(true);
    }

    void OnEnable()
    {
        SelectRandomEquippedSpecial();
    }

    public void SelectRandomEquippedSpecial()
    {
        if (!GlobalVars.Instance)
        {
            return;
        }

        // Picks the first equipped special in child order, not a random one. If none is equipped,
        // the previous selection stays and only the icons are refreshed.
        for (int i = 0; i < equippedIcons.Length; i++)
        {
            bool bHasSpecials = GlobalVars.Instance.GetEquippedSpecials(GlobalVars.Instance.GetPlayerChampion(), equippedIcons[i].SpecialType);
            if (bHasSpecials)
            {
                selectedSpecial = equippedIcons[i].SpecialType;
                break;
            }
        }

        RefreshSpecialBtns();
    }

    public void OnPressedSpecialButton(Const.SpecialType specialType)
    {

        //just in case some change to this won't activate the effects either
        if (specialType == Const.SpecialType.Special03_Shield
            || specialType == Const.SpecialType.Special04_Power)
        {
            // Shield and Power presses are ignored: nothing is logged and the selection stays as
            // it was.
            return;
        }

        string str = "Game-OnPressedSpecialButton";
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict.Add("SpecialType", specialType.ToString());
        dict.Add("RoundId", GlobalVars.Instance.RoundId.ToString());
        dict.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
        dict.Add("SelectedPlayer", GlobalVars.Instance.SelectedTBData.champion.ToString());
        FlurryAnalytics.Instance().LogEvent(str, dict, false);

        selectedSpecial = specialType;

        RefreshSpecialBtns();
    }

    void RefreshSpecialBtns()
    {
        for (int i = 0; i < selectedIcons.Length; i++)
        {
            selectedIcons[i].OnChanged();
        }

        for (int i = 0; i < equippedIcons.Length; i++)
        {
            equippedIcons[i].OnChanged();
        }
    }
}
