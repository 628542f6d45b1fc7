/*
 * Layered music for the runner mode. There is one looping AudioSource per layer, all playing
 * together, and only the first `stage` layers are audible. Arrow keys, IncrementStage and
 * DecrementStage change stage, and Update reapplies the volumes every frame. The last two clips
 * compete for the final layer, chosen at random on creation. OnGameOver mutes the layers and plays
 * a separate clip on this object's AudioSource; ResetVars restarts the layers at stage 1.
 */
using UnityEngine;

public class MusicRunner : MonoBehaviour
{
    #region vars and const

    /// <summary>
    /// Every audible layer gets this same volume.
    /// </summary>
    static private float TracksVolume = 1f;

    [SerializeField]
    private AudioClip[] audioClips;
    [SerializeField]
    private float[] pan;
    [SerializeField]
    private AudioClip gameOverClip;

    private AudioSource[] audioSources;

    [SerializeField]
    private int stage;

    //singleton
    private static MusicRunner _instance;

    #endregion
    #region properties

    public static MusicRunner Instance
    {
        get
        {
            if (_instance == null)
            {
                // A lookup used when Instance is read before Awake; Awake then overwrites it with
                // this.
                _instance = FindObjectOfType(typeof(MusicRunner)) as MusicRunner;
            }

            return _instance;
        }
    }

    #endregion

    #region main loop

    void Awake()
    {
        _instance = this;

        CreateAudioSources();
        ResetVars();
    }

    private void CreateAudioSources()
    {
        int i = 0;
        // There is one source fewer than there are clips, because the last two clips share one
        // slot. For example, 5 clips give sources 0 to 3, and source 3 plays clip 3 or clip 4.
        audioSources = new AudioSource[audioClips.Length - 1];
        foreach (AudioClip clip in audioClips)
        {
            // Stops before the final clip, which only serves as the alternate for the last slot.
            if (i > audioClips.Length - 2) break;
            GameObject go = new GameObject();
            go.name =  "audioSrc" + i.ToString("00");
            go.transform.parent = transform;

            audioSources[i] = go.AddComponent<AudioSource>();
            // The choice is a 50/50 draw made once per Awake.
            if (i == audioClips.Length - 2)
            {
                //last or alternate
                if (UnityEngine.Random.Range(0f, 1f) < 0.5f)
                {
                    audioSources[i].clip = clip;
                }
                else
                {
                    audioSources[i].clip = audioClips[audioClips.Length - 1];
                }
            }
            else
            {
                audioSources[i].clip = clip;
            }

            audioSources[i].loop = true;
            audioSources[i].playOnAwake = false;
            // Sources start silent, and UpdateVolumes decides which ones are heard.
            audioSources[i].volume = 0;

            i++;
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            DecrementStage();
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            IncrementStage();
        }

        UpdateVolumes();

   }

    private void DecrementStage()
    {
        stage--;
        if (stage < 0) stage = 0;
    }

    public void IncrementStage()
    {
        stage++;
        // The cap is the clip count, which is one above the source count. With 5 clips and 4
        // sources, stages 4 and 5 both make every layer audible.
        if (stage >= audioClips.Length) stage = audioClips.Length;
    }

    private void UpdateVolumes()
    {
        for (int i = 0; i < audioSources.Length; i++)
        {
            // Layer i is heard only when i < stage. Stage 1 plays layer 0 alone, and stage 0
            // silences all layers.
            if (stage <= i)
            {
                audioSources[i].volume = 0;
            }
            else
            {
                audioSources[i].volume = TracksVolume;
            }
        }
    }

    public void OnGameOver()
    {
        // The layers keep playing but go silent, so ResetVars can bring them back.
        stage = 0;
        UpdateVolumes();
        // Requires an AudioSource on this object itself; none is created here.
        GetComponent<AudioSource>().clip = gameOverClip;
        GetComponent<AudioSource>().volume = 0.1f;
        GetComponent<AudioSource>().Play();
    }

    public void ResetVars()
    {
        foreach (AudioSource audioSource in audioSources)
        {
            // Calling Play on every layer here starts them together so they stay in time.
            audioSource.Play();
        }

        stage = 1;
        GetComponent<AudioSource>().clip = null;
        GetComponent<AudioSource>().volume = 0;
        UpdateVolumes();
    }
    #endregion
}
