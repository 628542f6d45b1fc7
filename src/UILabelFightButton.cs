/*
 * Each frame, enables the parent fight button and labels it Fight when the player's champion is
 * purchased; otherwise it disables the button and labels it Locked.
 */
using UnityEngine;

public class UILabelFightButton : MonoBehaviour
{
	private UILabel label;
	private UIButton button;
	
	void Awake()
	{
		label = GetComponent<UILabel>();
		// The button sits on the parent object, and the label on this object.
		button = transform.parent.GetComponent<UIButton>();
	}
	
	void Update()
	{
		if (GlobalVars.Instance.GetTBIsPurchased(GlobalVars.Instance.GetPlayerChampion()))
        {
            button.isEnabled = true;
            label.text = LocalizationMgr.Instance.GetTextValue("Button.Fight");
        }
        else
        {
            button.isEnabled = false;
            label.text = LocalizationMgr.Instance.GetTextValue("Button.Locked");
        } 
	}
}
