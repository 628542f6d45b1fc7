/*
 * Shows the centred reskin's price, coins first and diamonds second, updating only when the
 * centred object changes.
 */
using UnityEngine;

public class UILabelReskinCurrency : MonoBehaviour
{
	private UILabel label;
	private GameObject lastReskinGO;

	void Awake()
	{
		label = GetComponent<UILabel>();
	}

	void Update()
	{
		if(lastReskinGO != UIScrollViewSelected.Instance.CenteredGO)
		{
			// Cached before the lookup, so a failed lookup is not retried until the centred object
			// changes.
			lastReskinGO = UIScrollViewSelected.Instance.CenteredGO;
			MaterialChanger fighterMatChanger = AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>();
			ReskinInfo reskinInfo;
			bool bFound = fighterMatChanger.GetReskinInfoByIcon(UIScrollViewSelected.Instance.CenteredGO.GetComponentInChildren<UITexture>().mainTexture, out reskinInfo);
			if(bFound)
			{
				if(reskinInfo.priceCoins > 0) {
					label.text = GlobalVars.Instance.GetFormattedNumber(reskinInfo.priceCoins);
				}
				else if(reskinInfo.priceDiamonds > 0) {
					label.text = GlobalVars.Instance.GetFormattedNumber(reskinInfo.priceDiamonds);
				}
			}
		}
	}
}
