using UnityEngine;

// CapsuleListener
// This script Acts as the UI controller for the Capsules Minigame

// this class Acts as the UI controller for the Capsules Minigame
public class CapsuleListener : MonoBehaviour
{
	// UI Events

	//continue, closes the item container
	public void OnUIClose()
	{
		CapsuleController.Instance.HideItemContainerUI();
	}

	//spin again
	public void OnUISpin()
	{
		// The spin goes through the same lock, popup and coin checks as a tap on the machine.
		CapsuleMachine.Instance.Spin();
	}

	//OnNext
	public void OnNext()
	{
		//hide capsule stage UI
		transform.parent.gameObject.SetActive(false);

		//show mainmenu again
		MainMenuListener.Instance.StageGO.SetActive(true);

		//show avatar that was selected!
		AvatarSwitcherStage.Instance.FitSelectedChampion();
	}
}
