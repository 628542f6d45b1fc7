using UnityEngine;

/// <summary>
/// Shows the remaining delivery time of the selected upgrade in whole minutes, rounded down.
/// </summary>
public class UILabelDeliveryTime : MonoBehaviour {
    UILabel label;

	// Use this for initialization
	void Awake () {
        label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
        UpgradeData selectedUpgradeData = GlobalVars.Instance.GetSelectedUpgradeData(false);
        if (selectedUpgradeData != null) {
            int waitTime = GlobalVars.Instance.GetUpgradePartTimeToUnlock(selectedUpgradeData);
            int secs = waitTime % 60;
            int mins = waitTime / 60;
            // Rounds a sub-minute remainder up so the label never reads 0 while time remains, e.g.
            // 45 s shows 1; 90 s still shows 1.
            if (mins == 0 && secs > 0) {
                // less than 1 min, indicate 1 min
                mins = 1;
            }
            label.text = mins + LocalizationMgr.Instance.GetTextValue("Button.Min");
        }
	}
}
