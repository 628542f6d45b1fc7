/*
 * Builds the selected upgrade part's description in a coroutine: level, part name and one line per
 * stat change, or a countdown that re-renders every second while the part waits for delivery.
 * After each render it asks TextBoxMgr for the first text box in the upgrade range not yet shown.
 */
using UnityEngine;
using System.Collections;

public class UILabelUpgradeDesc : MonoBehaviour {

    UILabel label;

    void Awake() {
        label = GetComponent<UILabel>();
    }

    void OnEnable() {
        // StartCoroutine fails on an inactive object, so refreshes are skipped until it is active.
        if (gameObject.activeInHierarchy) {
            StartCoroutine(Refresh());
        }
    }

    public void OnChanged() {
        if (gameObject.activeInHierarchy) {
            StartCoroutine(Refresh());
        }
    }
	
	IEnumerator Refresh () {
        // Waits until the end of the frame before reading the selection.
        yield return new WaitForEndOfFrame();

        // this label refers to the selected upgrade part data
        UpgradeData uData = GlobalVars.Instance.GetSelectedUpgradeData(false);
        if (uData != null) {
            bool waitForDelivery = GlobalVars.Instance.IsUpgradePartWaitingForDelivery(uData);
            if (!waitForDelivery) {
                string upgradePartStr = LocalizationMgr.Instance.GetTextValue("Upgrade.Part." + uData.upgradeName);
                string labelStr = "[ffff00]" + LocalizationMgr.Instance.GetTextValue("Upgrade.Level") + " " + uData.levelId + " - " + upgradePartStr + "[-]";
                for (int i = 0; i < uData.upgrades.Count; i++) {
                    string statStr = LocalizationMgr.Instance.GetTextValue("Stats." + uData.upgrades[i].statType.ToString());
                    labelStr += "\n" + statStr + " ";
                    if (uData.upgrades[i].amount > 0) {
                        labelStr += "+";
                    }
                    float initialStatValue = GlobalVars.Instance.GetInitialStat(GlobalVars.Instance.SelectedTBData.champion, uData.upgrades[i].statType);
                    // Stat change is initial stat times amount, shown to one decimal: initial 20
                    // with amount 0.15 gives +3.0%; a negative amount prints its own minus sign.
                    labelStr += (initialStatValue * uData.upgrades[i].amount).ToString("F1") + "%";
                }
                label.text = labelStr;
            } else {
                int waitTime = GlobalVars.Instance.GetUpgradePartTimeToUnlock(uData);
                int secs = waitTime % 60;
                // Example: 125 seconds shows 2 min 5 sec.
                int mins = waitTime / 60;
                string labelStr = LocalizationMgr.Instance.GetTextValue("Upgrade.Lvl") + uData.levelId + " " + LocalizationMgr.Instance.GetTextValue("Upgrade.ArrivesIn");
                labelStr += "\n";
                labelStr += mins + LocalizationMgr.Instance.GetTextValue("Button.Min") + " " + secs + LocalizationMgr.Instance.GetTextValue("Button.Sec");
                label.text = labelStr;

                yield return new WaitForSeconds(1f);
                // Each second starts a fresh refresh, so the countdown keeps going until delivery
                // ends or the object goes inactive.
                StartCoroutine(Refresh());
            }
        } else {
            label.text = "Max Level Reached";
        }

        ShowTextBox();
	}

    void ShowTextBox() {
        // Shows at most one text box per call, the first unshown type from UpgradeLevel through
        // UpgradeCurrency in enum order.
        for (int i = (int)Const.TextBoxType.UpgradeLevel; i <= (int)Const.TextBoxType.UpgradeCurrency; i++) {
            Const.TextBoxType tbType = (Const.TextBoxType)i;
            bool shown = GlobalVars.Instance.GetShownTextBox(tbType);
            if (!shown) {
                TextBoxMgr.Instance.ShowTextBox(tbType);
                return;
            }
        }
    }
}
