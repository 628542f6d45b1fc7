/*
 * Plays sounds on the required AudioSource by picking a random clip from the sfxList entries of a
 * requested type and starting it timeOffset seconds in. A string overload parses the type name
 * first, and Update pauses the voice while the game's time is frozen.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class FighterSfx : MonoBehaviour 
{
	[System.Serializable]
	public enum AvatarSfxType
	{
		Idle,
		Combo01,
		Combo02,
		Combo03,
		Combo04,
		Special01,
		Special02,
		Filler01Action,
		Filler02Action,
		Filler03Action,
		Filler04Action,
		Filler01Reaction,
		Filler02Reaction,
		Filler03Reaction,
		Filler04Reaction,
		MoveForward,
		Taunt01,
		Taunt02,
		Death,
		FallBackToIdle,
		TakingHit01,
		TakingHit02,
		SlideIn,
		SlideOut,
		Winner,
		Loser,
		None
	}

	[System.Serializable]
	public struct AvatarSfx 
	{
		public AvatarSfxType sfxType;
		public AudioClip clip;
	}

	public List<AvatarSfx> sfxList;
	public float timeOffset = 0.29f; // 16 frames at 55fps

	private float prevTimeScale;
	private bool bPaused;
	private AudioSource audioSrc;
	
	void Awake()
	{
		audioSrc = GetComponent<AudioSource>();
	}

	void Update()
	{
		// Pauses the voice while time is frozen and resumes a paused one once on the first frame
		// timeScale comes back above zero.
		if(Time.timeScale <= float.Epsilon)
		{
			// The flag is or'ed because isPlaying turns false once the source is paused, so later
			// frozen frames must not clear the mark.
			bPaused |= audioSrc.isPlaying;
			audioSrc.Pause();
		}else if(prevTimeScale <= float.Epsilon && bPaused)
		{
			bPaused = false;
			audioSrc.Play();
		}

		prevTimeScale = Time.timeScale;
	}

	public void PlaySfx(string str)
	{
		if (!GlobalVars.Instance || !GlobalVars.Instance.OnGame()) return;

		AvatarSfxType type = AvatarSfxType.None;
		try 
		{
			// Enum.Parse is case-sensitive, and an unknown name throws and is caught: "taunt01"
			// leaves type at None, which plays only if sfxList holds None entries.
			type = (AvatarSfxType)System.Enum.Parse(typeof(AvatarSfxType), str);
		}catch (System.ArgumentException)
		{
			Debug.LogError("could not find enum from "+str);
		}
		
		PlaySfx(type);
	}

	public void PlaySfx(AvatarSfxType sfxType)
	{
		// Calls from the string overload already passed its OnGame() check, so Idle requested by
		// name never plays.
		if (GlobalVars.Instance.OnGame() && sfxType == AvatarSfxType.Idle)
		{
			return;
		}

		// Entries may share a type, so one is drawn uniformly; three Taunt01 entries give an index
		// of 0 to 2. With no match the current clip is left playing.
		AvatarSfx[] result = sfxList.FindAll(i => i.sfxType == sfxType).ToArray();
		if (result.Length > 0)
		{
			audioSrc.clip = result[Random.Range(0, result.Length)].clip;
			audioSrc.time = timeOffset;
			audioSrc.Play();
		}
	}
}
