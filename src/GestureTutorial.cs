/*
 * Showing it toggles the game's pause. The next Fire1 press toggles the pause back, records the
 * tutorial as seen for its gesture type and hides it.
 */
using UnityEngine;

public class GestureTutorial : MonoBehaviour 
{
	public Const.GestureType gestureType;

	public void ShowTutorial(bool bShow)
	{
		if(bShow && Game.Instance)
		{
			Game.Instance.TogglePause();
		}

		gameObject.SetActive(bShow);
	}

	private void Update()
	{
		if(Input.GetButtonDown("Fire1"))
		{
			if(Game.Instance)
			{
				Game.Instance.TogglePause();
			}
			
			GlobalVars.Instance.SetHasShownGestureTutorial(gestureType, true);
			gameObject.SetActive(false);
		}
	}

	public bool IsShowingTutorial()
	{
		return gameObject.activeInHierarchy;
	}
}
