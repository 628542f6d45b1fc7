/*
 * Holds a circular button's current timing stage and shows or hides an "attack now" feedback
 * object as the stage changes. SetStage updates the feedback before storing the new state.
 * TimingState exposes that state read-only, and it starts as Early.
 */
using UnityEngine;

public class CircularButtonStage : MonoBehaviour {

	[SerializeField]
	private GameObject	feedbackReady;

	[SerializeField]
	private GameObject	feedbackAttackNow;

	private Const.TimingState _timingState;
	public  Const.TimingState TimingState { get { return _timingState; }}

	// Use this for initialization
	void Awake () {
		_timingState = Const.TimingState.Early;
	}

	public void SetStage(Const.TimingState timingState)
	{
        DisplayFeedback(timingState);

	   	_timingState = timingState;
	}

    private void DisplayFeedback(Const.TimingState timingState)
	{
        switch (timingState)
        {
            case Const.TimingState.Early:
                feedbackAttackNow.SetActive(false);
                break;

            case Const.TimingState.Good:
                // In Good the prompt is shown only while the player is not attacking. Otherwise it
                // keeps whatever visibility it already had.
                if (!Game.Instance.Player.IsAttacking())
                {
                    feedbackAttackNow.SetActive(true);
                }

                break;

            case Const.TimingState.Late:
                feedbackAttackNow.SetActive(false);
                break;

            // Perfect leaves the prompt exactly as the previous stage set it.
            case Const.TimingState.Perfect:
                // nothing to do
                break;
        }
	}

}
