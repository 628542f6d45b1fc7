/*
 * Shows the selected toy box's price on a label every frame. It toggles a can-buy or can-deliver
 * text box according to whether the player holds enough currency. The price is the delivery price
 * while the box waits for delivery, otherwise the purchase price; coins are used when nonzero,
 * else diamonds. Disabling the label removes both text boxes.
 */
using UnityEngine;

public class UILabelToyCurrency : MonoBehaviour {
	
	UILabel label;

	void Awake () {
		label = gameObject.GetComponent<UILabel>();
	}

	void OnDisable () {
		HideTextBox();
	}

	void Update () {
		ToyBoxData selTB = GlobalVars.Instance.SelectedTBData;

		if (selTB != null) {
			int priceCoins = 0;
			int priceDiamonds = 0;
			
			if (!GlobalVars.Instance.IsTBWaitingForDelivery(selTB)) {
				priceCoins = selTB.priceCoins;
				priceDiamonds = selTB.priceDiamonds;
			}
			else {
				priceCoins = selTB.deliveryPriceCoins;
				priceDiamonds = selTB.deliveryPriceDiamonds;
			}

			// E.g. a price of 100 coins with 150 owned shows the text box, while 80 owned hides
			// it. If both prices are zero, the label keeps its previous text.
			if (priceCoins > 0) {
				if (priceCoins <= GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins)) {
					ShowTextBox();
				}
				else {
					HideTextBox();
				}

				label.text = GlobalVars.Instance.GetFormattedNumber( priceCoins );
			}
			else if (priceDiamonds > 0) {
				if (priceDiamonds <= GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds)) {
					ShowTextBox();
				}
				else {
					HideTextBox();
				}
				label.text = GlobalVars.Instance.GetFormattedNumber( priceDiamonds );
			}
		}
	}

	/// <summary>
	/// Runs every frame while the price is affordable. It removes the opposite type first, so only
	/// one of the pair stays visible.
	/// </summary>
	void ShowTextBox () {
		ToyBoxData selTB = GlobalVars.Instance.SelectedTBData;
		if (GlobalVars.Instance.IsTBWaitingForDelivery(selTB)) {
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.ToysStore_CanBuy);
			TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.ToysStore_CanDeliver);
		}
		else {
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.ToysStore_CanDeliver);
			TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.ToysStore_CanBuy);
		}
	}

	void HideTextBox () {
		TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.ToysStore_CanBuy);
		TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.ToysStore_CanDeliver);
	}
}
