/*
 * On press, closes all eight stat text boxes, regular and toy-store alike, then opens the one set
 * in textBoxType. A release, where pressed is false, does nothing.
 */
using UnityEngine;

public class UpgradeStatTextBoxButton : MonoBehaviour 
{
	public Const.TextBoxType textBoxType;

	void OnPress(bool pressed) 
	{
		if(pressed) 
		{
			// destroy any existing text box
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.Stats_Attack);
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.Stats_Defense);
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.Stats_Speed);
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.Stats_Weapon);
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.ToyStoreStats_Attack);
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.ToyStoreStats_Defense);
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.ToyStoreStats_Speed);
			TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.ToyStoreStats_Weapon);

			// This is opened last, so the destroy calls above cannot remove it even when it is one
			// of those eight.
			TextBoxMgr.Instance.ShowTextBox(textBoxType);
		}
	}
}
