/*
 * Shows the selected toy box entry's localized short description in double quotes, refreshed on
 * enable and on OnChanged; a description Hello appears as "Hello".
 */
using UnityEngine;

public class UILabelCharacterShortDesc : MonoBehaviour
{
    #region MEMBER VARIABLES

    UILabel label;
    #endregion //MEMBER VARIABLES

    void Awake()
    {
        label = GetComponent<UILabel>();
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
        if (label == null)
            return;

        ToyBoxData tbData = GlobalVars.Instance.SelectedTBData;
        label.text = "\"" + LocalizationMgr.Instance.GetTextValue(tbData.ShortDescriptionKey) + "\"";
    }
}
