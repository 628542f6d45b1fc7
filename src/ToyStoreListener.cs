/*
 * Handles the toy store's buy and capsule buttons. OnBuyToy reads the globally selected toy box
 * and walks a fixed order: tier gate, already-owned branch, price choice (purchase or pending
 * delivery), currency check and debit. It then either delivers at once or buys, logs an analytics
 * event and refreshes the store labels. ShowMyToysScreen swaps the store for the My Toys screen
 * and may start the Aztec tutorial or the free Samurai dialog. OnCapsule swaps several menus for
 * the capsule screen.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ToyStoreListener : MonoBehaviour {

	static ToyStoreListener _instance;
	public static ToyStoreListener Instance { get { return _instance; } }
	void Awake() {
		_instance = this;

		// Cached once here and used only for OnNext; other methods reach the menu through
		// MainMenuListener.Instance instead.
		mainMenuListener = FindObjectOfType(typeof(MainMenuListener)) as MainMenuListener;
	}

	MainMenuListener mainMenuListener;

	public void OnBuyToy () {
		ToyBoxData selTB = GlobalVars.Instance.SelectedTBData;
		if (selTB != null) {
			//dont allow purchase if the tier is not unlocked
			if (Const.Tier < selTB.tierToUnlock) {
				print ("loked toy, skip buy process");

				// Returns before any currency is read, so a toy above the player's tier is never
				// charged.
				GlobalVars.Instance.ShowBalloonFeeback("Tier " + selTB.tierToUnlock + " is needed");
				return;
			}

			//already bought
			//- go to MyToys section
			if (GlobalVars.Instance.GetTBIsPurchased(selTB.champion)) {

				//if we havent shown the tutorial then show
				if (!GlobalVars.Instance.GetHasShownMyToysTutorial(selTB.champion)) {
					// An owned toy whose My Toys tutorial has not been shown opens My Toys instead
					// of continuing.
					ShowMyToysScreen();
					return;
				}

				// For an owned toy the button acts as select: the energy banner is told the
				// character changed, then either the round-3 dialog plays once or the main menu
				// moves on.
				EnergyBannerListener.Instance.OnCharacterChanged();

				//after a new toy is selected, if it's the 02 stage, show the dialog
				if ((int)GlobalVars.Instance.ReachedRoundId == 3 && !DialogController.Instance.HasShownDialog(Const.DialogType.D02_NowItsForReal)) {
					DialogController.Instance.ShowDialog(Const.DialogType.D02_NowItsForReal, Const.DialogStyle.AutoDetect);
				}
				else {
					mainMenuListener.OnNext();
				}

				return;
			}


			int priceCoins = 0;
			int priceDiamonds = 0;

			bool isDelivery = false;
			// A box already waiting for delivery is charged its delivery price instead of its
			// purchase price.
			if (!GlobalVars.Instance.IsTBWaitingForDelivery(selTB)) {
				priceCoins = selTB.priceCoins;
				priceDiamonds = selTB.priceDiamonds;

				isDelivery = false;
			}
			else {
				priceCoins = selTB.deliveryPriceCoins;
				priceDiamonds = selTB.deliveryPriceDiamonds;

				isDelivery = true;
			}

			//check for enough currency
			if (priceCoins > 0) {
				// Coins take priority: diamonds are checked only when the coin price is zero, so a
				// box with both prices is charged coins alone. E.g. coins 0, diamonds 5 with 3
				// owned calls OnNotEnoughDiamonds and returns without a debit. If both prices are
				// zero, nothing is charged and the flow continues.
				ObscuredInt coins = (ObscuredInt)GlobalVars.Instance.GetCurrency( Const.CurrencyType.Coins );
				if ((int)coins < priceCoins) {
					EnergyBannerListener.Instance.OnNotEnoughCoins();
					
					return;
				}
				
				// The debit comes before the buy or deliver call below, so those run only after
				// payment has been taken.
				GlobalVars.Instance.DebitBalance(Const.CurrencyType.Coins, priceCoins);
			}
			else if (priceDiamonds > 0) {
				ObscuredInt diamonds = (ObscuredInt)GlobalVars.Instance.GetCurrency( Const.CurrencyType.Diamonds );
				if ((int)diamonds < priceDiamonds) {
					EnergyBannerListener.Instance.OnNotEnoughDiamonds();
					
					return;
				}
				
				GlobalVars.Instance.DebitBalance(Const.CurrencyType.Diamonds, priceDiamonds);
			}

			//if this is already a delivery then just open the toy
			if (isDelivery) {
				// Finishes the pending delivery immediately, logs it with the purchased count, box
				// name and reached round, then jumps to My Toys.
				GlobalVars.Instance.DeliverNowTB( GlobalVars.Instance.SelectedTBData );

				//Flurry log			
				string eventName = "TOYSTORE-OnDeliverToy";
				var eventParams = new System.Collections.Generic.Dictionary<string,string>();
				int purchaseCount = GlobalVars.Instance.GetPurchasedList().Count;
				eventParams.Add("PurchasedToysCount", purchaseCount.ToString() );
				eventParams.Add("ToyBox", selTB.name);
				eventParams.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
				FlurryAnalytics.Instance().LogEvent(eventName, eventParams, false);

				ShowMyToysScreen();
			}
			else {
				// Diamond-priced boxes skip the wait and go straight to My Toys, after hiding the
				// stage listener's parent if it is active. This check reads the purchase diamond
				// price, not the delivery price.
				GlobalVars.Instance.BuyToyBox(GlobalVars.Instance.SelectedTBData);
				//if it's diamonds then we automatically fire the "deliver toy" event
				if (GlobalVars.Instance.SelectedTBData.priceDiamonds > 0) {
					//deactivate own toystore parent
					if (StageListener.Instance.transform.gameObject.activeInHierarchy) {
						StageListener.Instance.transform.parent.gameObject.SetActive(false);
					}
					
					ShowMyToysScreen();
				}


				//Flurry log			
				string eventName = "TOYSTORE-OnBuyToy";
				var eventParams = new System.Collections.Generic.Dictionary<string,string>();
				int purchaseCount = GlobalVars.Instance.GetPurchasedList().Count;
				eventParams.Add("PurchasedToysCount", purchaseCount.ToString() );
				eventParams.Add("ToyBox", selTB.name);
				eventParams.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
				FlurryAnalytics.Instance().LogEvent(eventName, eventParams, false);
			}

			// Redraws every locked-price label so the new owned or delivery state shows; skipped
			// when no controller exists in the scene.
			if (ToyStoreController.Instance) {
				ToyStoreController.Instance.RefreshAllLabels();
			}
		}
	}

	/// <summary>
	/// Hides the store's parent and shows My Toys, then runs champion-specific extras. An Aztec toy
	/// gets its tutorial if it has not been shown yet. A Samurai toy gets a one-time dialog, which
	/// also unlocks the Samurai box.
	/// </summary>
	void ShowMyToysScreen () {
		//deactivate own toystore parent
		transform.parent.gameObject.SetActive(false);
		//activate the mytoys
		MainMenuListener.Instance.MyToysGO.SetActive(true);


		Const.Champion champion = GlobalVars.Instance.SelectedTBData.champion;
		if (champion == Const.Champion.Aztec && !GlobalVars.Instance.GetHasShownMyToysTutorial(champion)) {
			MyToysTutorial.Instance.ShowTutorial();
		}

		if (champion == Const.Champion.Samurai) {
			if (GlobalVars.Instance != null && !DialogController.Instance.HasShownDialog(Const.DialogType.DXX_FreeSamurai)) {
				DialogController.Instance.ShowDialog(Const.DialogType.DXX_FreeSamurai, Const.DialogStyle.AutoDetect);

				GlobalVars.Instance.UnlockToy( GlobalVars.Instance.GetTBDataByChampion(Const.Champion.Samurai) );
			}
		}
	}


	public void OnCapsule () {

		//switch layouts
		transform.parent.gameObject.SetActive(false);
		// The store, the get-more-energy screen and the main menu's parent are all hidden before
		// the capsule screen is shown.
		EnergyBannerListener.Instance.GetMoreEnergyScreen.SetActive(false);
		MainMenuListener.Instance.transform.parent.gameObject.SetActive(false);
		
		MainMenuListener.Instance.CapsuleGO.SetActive(true);
	}
}
