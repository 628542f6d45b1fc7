/*
 * When enabled, waits for player prefs to load; then, if GlobalVars offers an upgrade to buy, it
 * writes two localized phrases around a line naming the upgrade, its level and its champion.
 * Otherwise the label is left unchanged.
 */
using UnityEngine;


public class UILabelDesc_GetMoreUpgrades : MonoBehaviour {

    private UILabel _label;
    private bool bNeedsRefresh = false;

    void Awake()
    {
        _label = gameObject.GetComponent<UILabel>();
    }

    void OnEnable()
    {
        bNeedsRefresh = true;
    }

    void Update()
    {
        if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        bNeedsRefresh = false;

        UpgradeData upgrade;
        if (GlobalVars.Instance.CanBuyUpgrade(out upgrade))
        {
            if (upgrade == null)
            {
                Debug.LogError("this should not happen!");
                return;
            }

            string szDesc1 = LocalizationMgr.Instance.GetTextValue("Energy.GetMoreUpgrades.Desc01");
            // No space goes before the level number, so level 2 reads as Level2, followed by "for"
            // and the champion name.
            string szUpgradeName = upgrade.upgradeName + " Level" + upgrade.levelId.ToString() + " for " + Const.ChampionNames[(int)upgrade.champion];
            string szDesc2 = LocalizationMgr.Instance.GetTextValue("Energy.GetMoreUpgrades.Desc02");

            _label.text = szDesc1 + " " + szUpgradeName + " " + szDesc2;
        }
    }

}
