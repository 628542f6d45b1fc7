/*
 * Shows the bonus of the reskin centred in the scroll view, recomputing only when the centred
 * object changes. Only one bonus is shown, in this order: coins, attack, defense, speed. When all
 * are zero it shows the localized Reskin.None text.
 */
using UnityEngine;

public class UILabelReskinBonus : MonoBehaviour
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
				// The cache is stored only after a match, so an icon with no reskin is looked up
				// again every frame.
				lastReskinGO = UIScrollViewSelected.Instance.CenteredGO;
				if(reskinInfo.bonusCoins > 0) { 
					label.text = reskinInfo.bonusCoins.ToString()+"coins";
				}
				else if(reskinInfo.bonusAttack > 0) {
					// Example: bonusCoins 0 and bonusAttack 10 give "+10% " followed by the
					// localized attack word.
					label.text = "+"+reskinInfo.bonusAttack.ToString()+"% "+LocalizationMgr.Instance.GetTextValue("Stats.Attack");
				}
				else if(reskinInfo.bonusDefense > 0) {
					label.text = "+"+reskinInfo.bonusDefense.ToString()+"% "+LocalizationMgr.Instance.GetTextValue("Stats.Defense");
				}
				else if(reskinInfo.bonusSpeed > 0) {
					label.text = "+"+reskinInfo.bonusSpeed.ToString()+"% "+LocalizationMgr.Instance.GetTextValue("Stats.Speed");
				}
				else {
					label.text = LocalizationMgr.Instance.GetTextValue("Reskin.None");
				}
			}
		}
	}
}
