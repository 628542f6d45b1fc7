/*
 * Each frame sets the parent UIButton and this label from the selected upgrade part: Buy on white
 * when purchasable, Fit on green while it waits for delivery, and disabled with an all-fitted text
 * when no part is selected.
 */
using UnityEngine;

public class UILabelUpgradeButton : MonoBehaviour {
    UIButton button;
    UILabel label;
    Color buyColor = Color.white;
    Color deliverColor = new Color(0, 0.8f, 0);

    void Awake() {
        // The button must sit on the direct parent, with this label as its child.
        button = transform.parent.GetComponent<UIButton>();
        label = GetComponent<UILabel>();
    }

	// Update is called once per frame
	void Update () {
        // this label refers to the selected upgrade part data
        UpgradeData selectedUData = GlobalVars.Instance.GetSelectedUpgradeData(false);
        if (selectedUData != null) {
            button.isEnabled = true;

            bool waitForDelivery = GlobalVars.Instance.IsUpgradePartWaitingForDelivery(selectedUData);
            if (!waitForDelivery) {
                button.defaultColor = buyColor;
                // [000000] and [-] are color tags that tint only the enclosed text.
                label.text = "[000000]" + LocalizationMgr.Instance.GetTextValue("Button.Buy") + "[-]";
            } else {
                button.defaultColor = deliverColor;
                label.text = "[ffffff]" + LocalizationMgr.Instance.GetTextValue("Button.Fit") + "[-]";
            }
        } else {
            button.isEnabled = false;
            label.text = LocalizationMgr.Instance.GetTextValue("Button.AllFitted");
        }
	}
}
