using UnityEngine;

/// <summary>
/// The currency store: a scroll view with one item per pack, diamond packs and coin packs. The
/// energy banner's buy buttons open it and centre it on the kind asked for.
/// </summary>
public class CurrencyStoreController : MonoBehaviour
{
	/// <summary>
	/// One entry per child of the centring object, in the same order.
	/// </summary>
	[SerializeField]	private CurrencyPack[] _packs = new CurrencyPack[0];
	[SerializeField]	private UICenterOnChild _centerOnChild = null;

	private static CurrencyStoreController _instance;
	/// <summary>
	/// The store starts hidden and is asked for before it is first shown, so a store that has not
	/// woken yet is looked up among the inactive objects too.
	/// </summary>
	public static CurrencyStoreController Instance
	{
		get
		{
			if (_instance == null)
			{
				Object[] found = Resources.FindObjectsOfTypeAll(typeof(CurrencyStoreController));
				if (found.Length > 0)
					_instance = found[0] as CurrencyStoreController;
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	public void CenterOnDiamonds()
	{
		CenterOnFirstPack(true);
	}

	public void CenterOnCoins()
	{
		CenterOnFirstPack(false);
	}

	/// <summary>
	/// A pack that gives diamonds counts as a diamond pack; every other pack is a coin pack.
	/// </summary>
	void CenterOnFirstPack(bool diamonds)
	{
		for (int i = 0; i < _packs.Length; i++)
		{
			if ((_packs[i].amountDiamonds > 0) == diamonds)
			{
				_centerOnChild.CenterOn(_centerOnChild.transform.GetChild(i));
				return;
			}
		}
		Debug.LogError("no " + (diamonds ? "diamond" : "coin") + " pack in the store");
	}
}
