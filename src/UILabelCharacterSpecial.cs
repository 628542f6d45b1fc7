using UnityEngine;

/// <summary>
/// Shows the localized special attack text of the selected toy.
/// </summary>
public class UILabelCharacterSpecial : MonoBehaviour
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
        label.text = LocalizationMgr.Instance.GetTextValue(tbData.SpecialAttackKey);
    }
}
