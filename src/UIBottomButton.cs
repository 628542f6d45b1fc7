using UnityEngine;

/// <summary>
/// Marks a bottom-bar button with the group it belongs to; StageListener and HudListener show one
/// group at a time.
/// </summary>
public class UIBottomButton : MonoBehaviour
{
	public Const.BottomButtonType type;
}
