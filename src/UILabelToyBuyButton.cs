using UnityEngine;

/// <summary>
/// Sets the buy button's color, text and price visibility each frame from the selected toy's state.
/// </summary>
public class UILabelToyBuyButton : MonoBehaviour {
	
	UIButton button;
	UILabel label;

	GameObject priceGO;

	Color buyColor = Color.white;
	Color deliverColor = new Color(0f, 1f, 0f);
	Color selectColor = new Color(1f, 0f, 0f);
	
	void Awake () {
		button = transform.parent.GetComponent<UIButton>();
		label = gameObject.GetComponent<UILabel>();

		// priceGO ends up as the last sibling of this label under the same parent.
		Transform[] transforms = transform.parent.GetComponentsInChildren<Transform>();
		for (int i=0; i<transforms.Length; i++) {
			if (transforms[i].transform.parent == transform.parent && transforms[i] != transform) {
				priceGO = transforms[i].gameObject;
			}
		}
	}

	/// <summary>
	/// Three states: owned shows Select, not owned shows Buy, awaiting delivery shows Deliver Now.
	/// </summary>
	void Update () {
		ToyBoxData selTB = GlobalVars.Instance.SelectedTBData;
		if (selTB != null) {
			button.isEnabled = true;

			//waiting for delivery, show free delivery now
			bool isWatiting = GlobalVars.Instance.IsTBWaitingForDelivery(selTB);
			if (!isWatiting) {
				if (GlobalVars.Instance.GetTBIsPurchased(selTB.champion)) {
					button.defaultColor = selectColor;
					priceGO.SetActive(false);
					// The bracketed hex codes are NGUI color tags; [-] ends the color.
					label.text = "[ffffff]" + LocalizationMgr.Instance.GetTextValue("Button.Select") + "[-]";

					//ensure when we go back we dont have textboxes left opened
					TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXDiamondsForToy);
					TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXCoinsForToy);
				}
				else {
					button.defaultColor = buyColor;
					priceGO.SetActive(true);
					label.text = "[000000]" + LocalizationMgr.Instance.GetTextValue("Button.Buy") + "[-]";

					//only go to the textbox's handling when we dont have open GetMoreCurrency lightboxes
					if (!EnergyBannerListener.Instance.GetMoreEnergyScreen.activeInHierarchy &&
					    !EnergyBannerListener.Instance.GetFreeEnergyScreen.activeInHierarchy) {

						// Positive values are the shortfall: price 500 with 320 coins gives 180
						// missing.
						int missingCoins = selTB.priceCoins - GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins);
						int missingDiamonds = selTB.priceDiamonds - GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds);

						//show missing currency
						if (selTB.priceCoins > 0 && missingCoins > 0 && !TextBoxMgr.Instance.IsShowing(Const.TextBoxType.MissingXXXCoinsForToy)) {
							GlobalVars.Instance.MissingCoinsForToyCount = missingCoins;
							TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.MissingXXXCoinsForToy);
						}
						else if (selTB.priceDiamonds > 0 && missingDiamonds > 0 && !TextBoxMgr.Instance.IsShowing(Const.TextBoxType.MissingXXXDiamondsForToy)) {
							GlobalVars.Instance.MissingDiamondsForToyCount = missingDiamonds;
							TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.MissingXXXDiamondsForToy);
						}
					}
					//close the missing currency lightboxes
					else {
						//ensure when we go back we dont have textboxes left opened
						TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXDiamondsForToy);
						TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXCoinsForToy);
					}
				}
			}
			//show delivery
			else {
				button.defaultColor = deliverColor;
				priceGO.SetActive(true);
				label.text = "[000000]" + LocalizationMgr.Instance.GetTextValue("Button.DeliverNow") + "[-]";

				//only go to the textbox's handling when we dont have open GetMoreCurrency lightboxes
				if (!EnergyBannerListener.Instance.GetMoreEnergyScreen.activeInHierarchy &&
				    !EnergyBannerListener.Instance.GetFreeEnergyScreen.activeInHierarchy) {

					int missingCoins = selTB.deliveryPriceCoins - GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins);
					int missingDiamonds = selTB.deliveryPriceDiamonds - GlobalVars.Instance.GetCurrency(Const.CurrencyType.Diamonds);

					//show missing currency
					if (selTB.deliveryPriceCoins > 0 && missingCoins > 0 && !TextBoxMgr.Instance.IsShowing(Const.TextBoxType.MissingXXXCoinsForToy)) {
						GlobalVars.Instance.MissingCoinsForToyCount = missingCoins;
						TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.MissingXXXCoinsForToy);
					}
					else if (selTB.deliveryPriceDiamonds > 0 && missingDiamonds > 0 && !TextBoxMgr.Instance.IsShowing(Const.TextBoxType.MissingXXXDiamondsForToy)) {
						GlobalVars.Instance.MissingDiamondsForToyCount = missingDiamonds;
						TextBoxMgr.Instance.ShowTextBox(Const.TextBoxType.MissingXXXDiamondsForToy);
					}
				}
				//close the missing currency lightboxes
				else {
					//ensure when we go back we dont have textboxes left opened
					TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXDiamondsForToy);
					TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.MissingXXXCoinsForToy);
				}
			}
		}
		else {
			Debug.LogError("should not happen!");
		}
	}
}
