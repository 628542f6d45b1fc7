/*
 * When invoked, starts the game behind the versus screen and switches the music to gameplay mode
 * if a music manager exists.
 */
using UnityEngine;

public class VSChampionsCallback : MonoBehaviour 
{
	public void OnVSEnd()
	{
		VSMgr.Instance.ActivateGame();
		if(MusicMgr.Instance) MusicMgr.Instance.ApplyMusicMode(Const.MusicMode.Gameplay);
	}
}
