/*
 * Highlights one special icon by enabling its UIWidget only when that special is equipped for the
 * player's champion and is also the listener's current selection. It refreshes on enable and
 * whenever HudSpecialButtonListener calls OnChanged.
 */
using UnityEngine;

public class UISpecialIconSelected : MonoBehaviour 
{

    public Const.SpecialType SpecialType
    {
        get { return specialType; }
    }

    UIWidget _widget;
    [SerializeField]
    Const.SpecialType specialType;

    void Awake()
    {
        _widget = GetComponent<UIWidget>();
    }


    void OnEnable()
    {
        Refresh();
    }

    public void OnChanged()
    {
        Refresh();
    }

    void Refresh()
    {
        // With no widget or no GlobalVars, the widget keeps whatever enabled state it already had.
        if (!_widget || !GlobalVars.Instance)
        {
            return;
        }

        bool bIsEquipped = GlobalVars.Instance.GetEquippedSpecials(GlobalVars.Instance.GetPlayerChampion(), specialType);
        // Needs HudSpecialButtonListener.Instance to be set, since the selection is read from it.
        if (bIsEquipped && HudSpecialButtonListener.Instance.SelectedSpecial == specialType)
        {
            _widget.enabled = true;
        }
        else
        {
            _widget.enabled = false;
        }
    }
}
