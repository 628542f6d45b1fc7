/*
 * Shows the localized title of the selected game mode under the key "GameMode.<mode>.Title",
 * reloading only when the mode differs from the cached one.
 */
using UnityEngine;

public class UILabelSelectedGameMode : MonoBehaviour
{
    #region MEMBER VARIABLES

    UILabel uiLabel;
    /// <summary>
    /// Starting at Undefined makes the first refresh load text for any other mode.
    /// </summary>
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
        if (gameMode != EventSelectController.Instance.SelectedGameMode)
        {
            gameMode = EventSelectController.Instance.SelectedGameMode;
            string key = "GameMode." + gameMode.ToString() + ".Title";
            uiLabel.text = LocalizationMgr.Instance.GetTextValue(key);
        }
    }
}
