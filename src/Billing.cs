using UnityEngine;

/// <summary>
/// Holds the store's product ids and receives SmartIAP's purchase results, which the native
/// plug-in sends by name (OnPurchaseCompleted / OnPurchaseFailed) to a live object that has them.
/// A paid remove-ads turns the ads off at once and for later runs; a paid enlarge-battery raises
/// the energy capacity.
/// </summary>
public class Billing : MonoBehaviour
{
	[SerializeField]
	string removeAdsSku = "removeads";
	[SerializeField]
	string enlargeBarSku = "enlargebar";

	/// <summary>
	/// Also the save key that records the purchase (GlobalVars.RemoveAds / HasRemoveAds).
	/// </summary>
	public string RemoveAdsSku { get { return removeAdsSku; } }
	public string EnlargeBarSku { get { return enlargeBarSku; } }

	static Billing _instance;
	public static Billing Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnPurchaseCompleted(string sku)
	{
		if (sku == removeAdsSku)
		{
			GlobalVars.Instance.RemoveAds();
			AdMgr.ShowAds = false;
		}
		else if (sku == enlargeBarSku)
		{
			GlobalVars.Instance.SetBigBar();
		}
	}

	/// <summary>
	/// An unpaid or cancelled purchase changes nothing.
	/// </summary>
	void OnPurchaseFailed(string sku, string error)
	{
		Debug.Log("purchase of " + sku + " failed: " + error);
	}
}
