using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PieButtonSfx : MonoBehaviour
{
	[SerializeField] private AudioClip[] chargeClip;
	[SerializeField] private AudioClip 	 failClip;
	[SerializeField] private AudioClip 	 goodClip;
	[SerializeField] private AudioClip 	 perfectClip;

	private float prevTimeScale;
	private bool bPaused;
	private AudioSource audioSrc;
	private TimingMechanicAction timingMechanicAction;

	// Use this for initialization
	private void Awake()
	{
		audioSrc = GetComponent<AudioSource>();
		timingMechanicAction = GetComponent<TimingMechanicAction>();
	}

	// Update is called once per frame
	private void Update()
	{
		// While the game is paused prevTimeScale is left untouched, so the resume edge is detected
		// after unpausing.
		if (Game.Instance && Game.Instance.paused)
			return;

		// At time scale zero the source is paused; a paused clip resumes only on the frame the
		// scale becomes non-zero, not every frame after.
		if (Time.timeScale <= float.Epsilon)
		{
			bPaused |= audioSrc.isPlaying;
			audioSrc.Pause();
		}
		else if (prevTimeScale <= float.Epsilon && Time.timeScale > float.Epsilon && bPaused)// just became non-zero
		{
			bPaused = false;
			audioSrc.Play();
		}

		prevTimeScale = Time.timeScale;
	}

	public void PlayChargeSfx(int id)
	{
		// Charge sounds are gated by the timing mechanic; id must be a valid index into
		// chargeClip.
		if (timingMechanicAction.CanPlayChargeSfx())
		{
			audioSrc.clip = chargeClip[id];
			audioSrc.Play();
		}
	}

	public void PlayResultSfx(Const.TimingState timingState)
	{
		switch (timingState)
		{
			// Early and Late share the fail clip; other states play nothing.
			case Const.TimingState.Early:
			case Const.TimingState.Late:
			audioSrc.clip = failClip;
			audioSrc.Play();
			break;
			case Const.TimingState.Good:
			audioSrc.clip = goodClip;
			audioSrc.Play();
			break;
			case Const.TimingState.Perfect:
			audioSrc.clip = perfectClip;
			audioSrc.Play();
			break;
			default:
			break;
		}
	}
}
