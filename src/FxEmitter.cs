/*
 * Holds the most recently awakened emitter as a singleton. EmitFx picks a random hit-effect prefab
 * from the pool for the attack type, spawns it at the given point with no rotation, and then plays
 * a random hit clip there.
 */
using UnityEngine;

public class FxEmitter : MonoBehaviour 
{
	public Object[] hitFxComboPrefab;
	public Object[] hitFxSpecialPrefab;
	public Object[] hitFxOtherPrefab;//predator
	public AudioClip[] hitSfxClips;
	private AudioSource audioSrc;

	private static FxEmitter _instance;
	public static FxEmitter Instance
	{
		get{return _instance;}
	}

	void Awake()
	{
		_instance = this;
		audioSrc = GetComponent<AudioSource>();
	}

	public void EmitFx(Vector3 pos, Const.AttackType attackType)
	{
		Object fx = null;
		switch(attackType)
		{
			case Const.AttackType.Combo:
			case Const.AttackType.Perfect:
				fx = hitFxComboPrefab[UnityEngine.Random.Range(0, hitFxComboPrefab.Length)];
			break;

			case Const.AttackType.Special:
				fx = hitFxSpecialPrefab[UnityEngine.Random.Range(0, hitFxSpecialPrefab.Length)];
			break;

			case Const.AttackType.Other:
				fx = hitFxOtherPrefab[UnityEngine.Random.Range(0, hitFxOtherPrefab.Length)];
			break;

			default:
				Debug.LogError("need to implement attackType "+attackType.ToString());
			break;
		}

	 	Instantiate(fx, pos, Quaternion.identity);
	 	PlaySfx(pos, attackType);
	}

	public void PlaySfx(Vector3 pos, Const.AttackType attackType)
	{
		AudioClip clip = hitSfxClips[UnityEngine.Random.Range(0, hitSfxClips.Length)];
		// PlayClipAtPoint plays through a temporary source at pos; only this source's volume is
		// carried over, and the attack type plays no part in choosing the clip.
		AudioSource.PlayClipAtPoint(clip, pos, audioSrc.volume);
	}
}
