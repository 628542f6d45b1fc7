/*
 * Sets a HUD label once on Awake from the localization key "Hud." plus the type name. For the
 * combo, perfect and special types it appends the matching attack count.
 */
using UnityEngine;

public class UILabelFloatingText : MonoBehaviour
{
	private UILabel label;

	[SerializeField]
	private Const.HudFloatingTextType type;

	// Use this for initialization
	private void Awake () 
	{
		label = GetComponent<UILabel>();

		string localizedText = LocalizationMgr.Instance.GetTextValue("Hud." + type.ToString());
	 
		switch(type)
		{
		case Const.HudFloatingTextType.FirstHit:
		case Const.HudFloatingTextType.ExtraDefense:
		case Const.HudFloatingTextType.ExtraDamage:
		break;
		case Const.HudFloatingTextType.ComboMove:
			// For example, a count of 3 appends " x3"; the count is read only once, at Awake.
			localizedText += " x" + GlobalVars.Instance.playerStats.numAttacks[0];
		break;
		case Const.HudFloatingTextType.PerfectMove:
			localizedText += " x" + GlobalVars.Instance.playerStats.numAttacks[1];
		break;
		case Const.HudFloatingTextType.SpecialAttack:
			localizedText += " x" + GlobalVars.Instance.playerStats.numAttacks[2];
		break;
		default:
			Debug.LogError("not implemented type: " + type.ToString());
		break;
		}


		label.text = localizedText;
	}
}
