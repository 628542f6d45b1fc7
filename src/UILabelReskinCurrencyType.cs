/*
 * Sets the currency icon for the centred reskin to the coin or diamond sprite, choosing coins
 * whenever a coin price exists; the sprite names come from the inspector.
 */
using UnityEngine;

public class UILabelReskinCurrencyType : MonoBehaviour
{
	private UISprite sprite;
	private GameObject lastReskinGO;

    [SerializeField]
    private string coinSpriteName;
    [SerializeField]
    private string diamondSpriteName;

	void Awake()
	{
		sprite = GetComponent<UISprite>();
	}

	void Update()
	{
		if(lastReskinGO != UIScrollViewSelected.Instance.CenteredGO)
		{
			// Cached before the lookup, so a miss is not retried until the centred object changes;
			// with no positive price the sprite is left as it was.
			lastReskinGO = UIScrollViewSelected.Instance.CenteredGO;
			MaterialChanger fighterMatChanger = AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>();
			ReskinInfo reskinInfo;
			bool bFound = fighterMatChanger.GetReskinInfoByIcon(UIScrollViewSelected.Instance.CenteredGO.GetComponentInChildren<UITexture>().mainTexture, out reskinInfo);
			if(bFound)
			{
				if(reskinInfo.priceCoins > 0) {
					sprite.spriteName = coinSpriteName;
				}
				else if(reskinInfo.priceDiamonds > 0) {
					sprite.spriteName = diamondSpriteName;
				}
			}
		}
	}
}
