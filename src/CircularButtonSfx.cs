/*
 * Plays charge and timing-result sounds through one AudioSource, and pauses and resumes that
 * source when Time.timeScale drops to zero and comes back. Charge sounds are gated by a sibling
 * CircularButtonAction, and each new clip replaces whatever the source was playing.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]

public class CircularButtonSfx : MonoBehaviour {

	[SerializeField]
	private AudioClip[]		chargeClip;

	[SerializeField]
	private AudioClip		failClip;

	[SerializeField]
	private AudioClip		goodClip;

	[SerializeField]
	private AudioClip		perfectClip;


    private float prevTimeScale = 0f;
    private bool bPaused;

	private AudioSource 	audioSrc;
    private CircularButtonAction    circularButtonAction;


	// Use this for initialization
	void Awake () {
		audioSrc = GetComponent<AudioSource> ();
        circularButtonAction = GetComponent<CircularButtonAction>();
	}

    void Update()
    {
        // The AudioSource is paused by hand whenever timeScale is zero. bPaused is ORed so that
        // later paused frames, where isPlaying is already false, do not clear the flag.
        if ( Time.timeScale == 0.0f )
        {
            bPaused |= audioSrc.isPlaying;
            audioSrc.Pause();
        }
        else if ( prevTimeScale == 0.0f && bPaused )
        {
            bPaused = false;
            audioSrc.Play();
        }
        prevTimeScale = Time.timeScale;
    }
    public void PlayChargeSfx(int id)
    {
        if (circularButtonAction.CanPlayChargeSfx())
        {
            // id indexes chargeClip directly, so it must lie within the array's bounds.
            audioSrc.clip = chargeClip[id];
            audioSrc.Play();
        }
        else
        {
        }
    }

	/// <summary>
	/// Early and Late share the fail clip, and any other state plays nothing.
	/// </summary>
	public void PlayResultSfx(Const.TimingState timingState) {
		switch (timingState) {
		
		case Const.TimingState.Early:
		case Const.TimingState.Late:
				audioSrc.clip = failClip;
				audioSrc.Play ();
				break;
		case Const.TimingState.Good:
				audioSrc.clip = goodClip;
				audioSrc.Play ();
				break;
		case Const.TimingState.Perfect:
				audioSrc.clip = perfectClip;
				audioSrc.Play ();
				break;
		
		}
	}

}
