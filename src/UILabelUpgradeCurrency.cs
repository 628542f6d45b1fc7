/*
 * Each frame shows the price of the selected upgrade part and enables the nearby UIButton only if
 * the player holds enough of that currency.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UILabelUpgradeCurrency : MonoBehaviour {

    UILabel label;
    UIButton button;

	void Awake () {
        label = GetComponent<UILabel>();
        // Looks two levels up and takes the first UIButton found under that ancestor.
        button = transform.parent.parent.GetComponentInChildren<UIButton>();
    }
	
	// Update is called once per frame
	void Update () {
        // this label refers to the selected upgrade part data
        UpgradeData data = GlobalVars.Instance.GetSelectedUpgradeData(false);
        if (data != null) {
            int priceCoins = data.priceCoins;
            int priceDiamonds = data.priceDiamonds;
            bool waitForDelivery = GlobalVars.Instance.IsUpgradePartWaitingForDelivery(data);
            // While waiting for delivery, the part costs the fixed diamond delivery price instead
            // of its own prices.
            if (waitForDelivery) {
                priceCoins = 0;
                priceDiamonds = (int)Const.UPDeliveryDiamondsPrice;
            }
            // Coins win when both prices are set; if both are zero, label and button keep their
            // previous state.
            if (priceCoins > 0) {
                // coins
                label.text = GlobalVars.Instance.GetFormattedNumber(priceCoins);
                ObscuredInt currCoins = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins);
                // Example: a price of 500 with 320 coins held disables the button; 500 or more
                // coins enables it.
                if (currCoins < priceCoins) {
                    button.isEnabled = false;
                } else {
                    button.isEnabled = true;
                }
            }
            else if (priceDiamonds > 0) {
                // diamonds
                label.text = GlobalVars.Instance.GetFormattedNumber(priceDiamonds);
                ObscuredInt currDiamonds = GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds);
                if (currDiamonds < priceDiamonds) {
                    button.isEnabled = false;
                }
                else {
                    button.isEnabled = true;
                }
            }
        }
	}
}
