/*
 * Each time this component is enabled, it sets MusicMgr's mode to musicMode. It does nothing if no
 * MusicMgr instance exists yet.
 */
using UnityEngine;
using static Const;

public class MusicPlayer : MonoBehaviour 
{
	#region vars

	public MusicMode musicMode;

	#endregion

	#region main loop

	void OnEnable()
	{
		if (MusicMgr.Instance)
		{
			MusicMgr.Instance.ApplyMusicMode(musicMode);
		}
	}

	#endregion
}
