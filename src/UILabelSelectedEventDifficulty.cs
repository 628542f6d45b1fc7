/*
 * Shows the localized name of GlobalVars' current difficulty under the key "Difficulty.<value>",
 * on enable and on OnChanged; nothing changes while the label or GlobalVars is missing.
 */
using UnityEngine;

public class UILabelSelectedEventDifficulty : MonoBehaviour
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
		if (label && GlobalVars.Instance)
		{
			label.text = LocalizationMgr.Instance.GetTextValue("Difficulty." + GlobalVars.Instance.Difficulty.ToString());
		}
    }
}
