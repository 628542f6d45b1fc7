/*
 * Shows the localized description of the selected game mode, looked up under the key
 * "GameMode.<mode>.Desc".
 */
using UnityEngine;

public class UILabelSelectedEventDesc : MonoBehaviour
{
    #region MEMBER VARIABLES

    UILabel uiLabel;
    Const.GameMode gameMode = Const.GameMode.Undefined;
    #endregion //MEMBER VARIABLES

    void Awake()
    {
        uiLabel = GetComponent<UILabel>();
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
        // Text reloads only when the mode differs from the cached one; because the cache starts at
        // Undefined, an Undefined selection leaves the label untouched.
        if (gameMode != EventSelectController.Instance.SelectedGameMode)
        {
            gameMode = EventSelectController.Instance.SelectedGameMode;
            string key = "GameMode." + gameMode.ToString() + ".Desc";
            uiLabel.text = LocalizationMgr.Instance.GetTextValue(key);
        }
    }
}
