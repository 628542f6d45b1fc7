/*
 * Shows the localized name of the centred reskin, using the reskin's name as the localization key
 * and updating only when the centred object changes.
 */
using UnityEngine;

public class UILabelReskinName : MonoBehaviour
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
			MaterialChanger fighterMatChanger = AvatarSwitcherStage.Instance.Player.GetComponent<MaterialChanger>();
			ReskinInfo reskinInfo;
			bool bFound = fighterMatChanger.GetReskinInfoByIcon(UIScrollViewSelected.Instance.CenteredGO.GetComponentInChildren<UITexture>().mainTexture, out reskinInfo);
			if(bFound)
			{
				// Cached only after a match, so a miss is retried every frame.
				lastReskinGO = UIScrollViewSelected.Instance.CenteredGO;
				label.text = LocalizationMgr.Instance.GetTextValue(reskinInfo.name);
			}
		}
	}
}
