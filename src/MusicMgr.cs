/*
 * Plays one background track at a time through this object's AudioSource, choosing the clip by
 * MusicMode. ApplyMusicMode restarts playback only when the mode changes. Gameplay is the
 * exception: it always picks a fresh random track. The object survives scene loads and exposes
 * itself through a static instance set in Awake. Mute toggles the volume between 0 and 0.5.
 */
using static Const;
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class MusicMgr : MonoBehaviour 
{
	#region vars

	[SerializeField]
	private AudioClip musicComics;
	[SerializeField]
	private AudioClip musicMainMenu; 
	[SerializeField]
	private AudioClip musicStats;
	[SerializeField]
	private AudioClip musicWinner;
	[SerializeField]
	private AudioClip musicLooser;
	[SerializeField]
	private AudioClip[] musicGameplay;

    [SerializeField]
    private AudioClip musicVSPrelude;

    //singleton
    private static MusicMgr _instance;

    #endregion

	#region properties

	private AudioSource audioSrc;
	private MusicMode _musicMode = MusicMode.None;

    public static MusicMgr Instance
    {
		get { return _instance; }
    }

    #endregion

    #region main loop

    void Awake()
    {
		_instance = this;
        audioSrc = GetComponent<AudioSource>();
        // Music ignores AudioListener.volume, so only Mute changes how loud it is.
        audioSrc.ignoreListenerVolume = true;
    }

    // Use this for initialization
    void Start()
    {
        // Keeps the player across scenes. A copy in a later scene would take over Instance in its
        // own Awake.
        DontDestroyOnLoad(gameObject);
    }
	
	public void Mute(bool bMute)
	{
		// Unmuting always sets 0.5, not whatever volume was set before.
		audioSrc.volume = bMute ? 0f : 0.5f;
	}

	public void ApplyMusicMode(MusicMode musicMode)
	{
		// Repeating the current mode does nothing, so the track keeps playing without restarting.
		// Gameplay skips this check and draws a new track on every call.
		if (_musicMode != musicMode || musicMode == MusicMode.Gameplay)
		{
			_musicMode = musicMode;
			switch (_musicMode)
			{
	            // The integer Random.Range excludes its upper bound, so any index from 0 to
	            // Length-1 can be picked. An empty array throws.
	            case MusicMode.Gameplay:	audioSrc.clip = musicGameplay[Random.Range(0, musicGameplay.Length)];
	            						break;
	            case MusicMode.Comics:      audioSrc.clip = musicComics;
	                						break;
	            case MusicMode.MainMenu:    audioSrc.clip = musicMainMenu;
	                						break;
	            case MusicMode.Stats:       audioSrc.clip = musicStats;
	                						break;
	            case MusicMode.Winner:      audioSrc.clip = musicWinner;
	                						break;
	            case MusicMode.Loser:       audioSrc.clip = musicLooser;
	                						break;
				case MusicMode.VSPrelude:   audioSrc.clip = musicVSPrelude;
												break;
	            case MusicMode.None:        audioSrc.clip = null;
	                						break;
	            // For an unknown mode the old clip stays, and the Play below restarts it from the
	            // beginning.
	            default:					Debug.LogError("music Mode not implemented " + musicMode);
	                						break;
	        }
	        audioSrc.Play();
		}
    }

    #endregion
}
