/*
 * Shows the player's PR value. Enable and OnChanged only flag a refresh, and Update performs it
 * once GlobalVars has loaded player prefs, so a request made before loading is held until then.
 */
using UnityEngine;

public class UILabelCharacterTier : MonoBehaviour
{
    #region MEMBER VARIABLES

    public Const.CharacterType characterType;

    UILabel label;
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
        if (GlobalVars.Instance)
		{
			label.text = GlobalVars.Instance.GetPlayerPR().ToString();
		}
    }
}
