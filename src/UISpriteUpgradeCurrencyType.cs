/*
 * Each frame picks the coin or diamond icon for the selected upgrade part's price, matching the
 * currency UILabelUpgradeCurrency displays.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UISpriteUpgradeCurrencyType : MonoBehaviour {
    UISprite sprite;
    [SerializeField] string coinSpriteName;
    [SerializeField] string diamondSpriteName;

    void Awake() {
        sprite = GetComponent<UISprite>();
    }

    void Update() {
        // this view refers to the SelectedUpgradeData
        UpgradeData data = GlobalVars.Instance.GetSelectedUpgradeData(false);
        if (data != null) {
            int priceCoins = data.priceCoins;
            int priceDiamonds = data.priceDiamonds;
            bool waitForDelivery = GlobalVars.Instance.IsUpgradePartWaitingForDelivery(data);
            // Delivery drops the coin price and uses the fixed diamond delivery price.
            if (waitForDelivery) {
                priceCoins = 0;
                priceDiamonds = (int)Const.UPDeliveryDiamondsPrice;
            }
            // Coins win when both are set; with both zero, the sprite is left as it was.
            if (priceCoins > 0) {
                // coins
                sprite.spriteName = coinSpriteName;
            }
            else if (priceDiamonds > 0) {
                // diamonds
                sprite.spriteName = diamondSpriteName;
            }
        }
    }
}
