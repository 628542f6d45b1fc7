/*
 * Each frame swaps this sprite to the coin or diamond icon for the selected toy box's price.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UISpriteToyCurrencyType : MonoBehaviour {
    UISprite sprite;
    [SerializeField] string coinSpriteName;
    [SerializeField] string diamondSpriteName;

    void Awake() {
        sprite = GetComponent<UISprite>();
    }

    void Update() {
        // this view refers to the SelectedTBData
        ToyBoxData data = GlobalVars.Instance.SelectedTBData;
        // Without a selected toy box, the sprite is left unchanged.
        if (data != null) {

            int priceCoins = 0;
            int priceDiamonds = 0;
            // A toy box awaiting delivery is priced by its delivery prices instead.
            bool waitForDelivery = GlobalVars.Instance.IsTBWaitingForDelivery(data);
            if (!waitForDelivery) {
                priceCoins = data.priceCoins;
                priceDiamonds = data.priceDiamonds;
            } else {
                priceCoins = data.deliveryPriceCoins;
                priceDiamonds = data.deliveryPriceDiamonds;
            }
            // Coins win when both are set; with both zero, the sprite keeps its last name.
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
