/*
 * Forwards a press on a special icon to HudSpecialButtonListener with that icon's special type,
 * read from its child UISpecialIconSelected, but only when the player's champion has that special
 * equipped.
 */
using UnityEngine;

public class HudSpecialButton : MonoBehaviour 
{
    UISpecialIconSelected selected;
    void Awake()
    {
        selected = GetComponentInChildren<UISpecialIconSelected>();
    }


    public void OnPressedSpecialButton()
    {
        bool bHasSpecials = GlobalVars.Instance.GetEquippedSpecials(GlobalVars.Instance.GetPlayerChampion(), selected.SpecialType);
        if (bHasSpecials)
        {
            HudSpecialButtonListener.Instance.OnPressedSpecialButton(selected.SpecialType);
        }
    }
}
