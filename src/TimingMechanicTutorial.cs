/*
 * Tutorial overlay for one mechanic type. Showing it pauses the game. The next Fire1 press
 * unpauses, records the tutorial as seen, and hides the overlay.
 */
using UnityEngine;

public class TimingMechanicTutorial : MonoBehaviour
{
    public Const.TimingMechanicType timingMechanicType;

    /// <summary>
    /// Passing false here hides the overlay without toggling pause.
    /// </summary>
    void Awake()
    {
        ShowTutorial(false);
    }

    public void ShowTutorial(bool bShow)
    {
        if (bShow && Game.Instance)
        {
            Game.Instance.TogglePause();
        }

        gameObject.SetActive(bShow);
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            if (Game.Instance)
            {
                Game.Instance.TogglePause();
            }

            GlobalVars.Instance.SetHasShownTimingMechanicsTutorial(timingMechanicType, true);
            gameObject.SetActive(false);
        }
    }
}
