/*
 * Renders either a buy price with its currency icon or a delivery countdown for one champion's toy
 * box. In the store, the champion comes from an ancestor UIToyBox; otherwise it follows the
 * player's current champion. Update redraws when a dirty flag is set (on enable, on champion
 * change, or by a one-second timer) and player prefs have loaded. Refresh can also be called
 * directly.
 */
using UnityEngine;

public class UILabelToyLocked : MonoBehaviour {

	public GameObject iconDiamondsGO;
	public GameObject iconCoinsGO;

	public bool inToyStore = true;

	UILabel label;

	private Const.Champion _champion;

	bool bNeedsRefresh;

	void Awake () {
		label = gameObject.GetComponent<UILabel>();

		if (inToyStore) {
			// Expects the UIToyBox three levels up; inToyStore is read here as serialized, before
			// any runtime change.
			_champion = transform.parent.parent.parent.GetComponent<UIToyBox>().champion;
		}
	}

	void OnEnable() {
		bNeedsRefresh = true;
	}

	void Update () {
		if (!inToyStore) {
			if (_champion != GlobalVars.Instance.GetPlayerChampion()) {
				_champion = GlobalVars.Instance.GetPlayerChampion();
				bNeedsRefresh = true;
			}
		}

		if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs) {
			Refresh();
		}
	}

	public void Refresh () {
		bNeedsRefresh = false;

		iconCoinsGO.SetActive(false);
		iconDiamondsGO.SetActive(false);
		
		ToyBoxData tbData = GlobalVars.Instance.GetTBDataByChampion(_champion);
		if (!GlobalVars.Instance.IsTBWaitingForDelivery(tbData)) {
			string price;
			// Coins win when nonzero; otherwise the diamond price is shown with its icon, even if
			// that price is zero.
			if (tbData.priceCoins > 0) {
				price = GlobalVars.Instance.GetFormattedNumber( tbData.priceCoins );
				iconCoinsGO.SetActive(true);
			}
			else {
				price = GlobalVars.Instance.GetFormattedNumber( tbData.priceDiamonds );
				iconDiamondsGO.SetActive(true);
			}
			
			label.text = LocalizationMgr.Instance.GetTextValue("Common.BuyFor") + " " + price;
		}
		else {
			int deliveryTimeSecs = GlobalVars.Instance.GetTBTimeToUnlock( tbData );
			
			// E.g. 125 seconds left gives 2 min and 5 sec; seconds are not zero-padded.
			int seconds = deliveryTimeSecs % 60;
			int min = deliveryTimeSecs / 60;
			
			string deliveryString = LocalizationMgr.Instance.GetTextValue("ToyStore.ArrivesIn") + " ";
			deliveryString += min;
			deliveryString += LocalizationMgr.Instance.GetTextValue("Button.Min") + " ";
			deliveryString += seconds;
			deliveryString += LocalizationMgr.Instance.GetTextValue("Button.Sec");
			label.text = deliveryString;

			// Sets the flag again after one second, so the countdown redraws once a second while
			// the delivery is pending.
			Invoke("DelayedRefresh", 1);
		}
	}

	void DelayedRefresh(){
		bNeedsRefresh = true;
	}
}
