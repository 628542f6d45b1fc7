using UnityEngine;

/// <summary>
/// Shows the player's or the enemy's champion name: the fighters' during a match, the selected
/// toy's in the menus.
/// </summary>
public class UILabelCharacterName : MonoBehaviour
{
    #region MEMBER VARIABLES

    public Const.CharacterType characterType;

    UILabel label;
    /// <summary>
    /// Set on enable or change; Update holds off the refresh until player prefs are loaded.
    /// </summary>
    bool bNeedsRefresh;
    #endregion //MEMBER VARIABLES

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    void OnEnable()
    {
        bNeedsRefresh = true;
    }

    public void OnChanged()
    {
        bNeedsRefresh = true;
    }

    void Update()
    {
        if (bNeedsRefresh && GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
            Refresh();
    }

    void Refresh()
    {
        bNeedsRefresh = false;
        label.text = GlobalVars.Instance.GetSelectedCharacterName(characterType);
    }
}
