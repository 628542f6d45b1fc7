/*
 * Drives the runner minigame session. It resets score, time scale, HUD, avatar choice and music,
 * and turns each tap into a restart, run or attack depending on the player's state. Each frame it
 * refreshes the score label, the tap-to-begin prompt and a tutorial hand. The Player property
 * always reads the active Runner through AvatarSwitcherRunner, so it changes whenever avatars are
 * re-registered.
 */
using UnityEngine;
using System.Collections;

public class MGRunner : MonoBehaviour
{
    /// <summary>
    /// Distance window, in world units ahead of the player, inside which an obstacle brings up the
    /// tutorial hand; x is the lower and y the upper bound, and both are exclusive.
    /// </summary>
    [SerializeField]
    Vector2 handDistRange = new Vector2(3f, 6.2f);
    public bool paused;
    float timeScaleBeforePause;

    public float Speed = -6.25f;

    private int _runnerScore;

    #region unity editor component references
    [SerializeField]
    private UILabel labelMaxHits;

    [SerializeField]
    private UILabel labelNumHits;

    [SerializeField]
    private UILabel labelTapToBegin;
    #endregion

    #region tutorial
    [SerializeField]
    private GameObject tutorialHelp;
    [SerializeField]
    private GameObject tutorialHand;
    #endregion

    private PerlinShake perlinShake;

    private static MGRunner _instance;

    public int RunnerScore
    {
        get
        {
            return _runnerScore;
        }
        set
        {
            _runnerScore = value;
        }
    }

    public static MGRunner Instance
    {
        get
        {
            if (_instance == null)
            {
                // Search for instance
                _instance = FindObjectOfType(typeof(MGRunner)) as MGRunner;
            }
            return _instance;
        }
    }

    public void CameraShake()
    {
        if (perlinShake)
        {
            perlinShake.PlayShake();
        }
    }

    public void ShowHand(bool bShow)
    {
        tutorialHand.SetActive(bShow);
    }

    public bool IsPlaying
    {
        get
        {
            // Playing means neither dead nor idle, the same split OnTouch uses to choose between
            // restart, run and attack.
            return (!Player.IsDead() && !Player.IsIdle());
        }
    }

    public Runner Player
    {
        get
        {
            return AvatarSwitcherRunner.Instance.Player;
        }
    }

    void Awake()
    {
        // remove tutorial hand is it was left active from previous play
        tutorialHand.SetActive(false);

        perlinShake = Camera.main.GetComponent<PerlinShake>();
        // The hand is hidden and the camera shake looked up before ResetVars runs. ResetVars
        // registers avatars, so it needs AvatarSwitcherRunner's Awake to have filled its players
        // array.
        ResetVars();

    }

    public void ResetVars()
    {
        // make score 0
        _runnerScore = 0;
        paused = false;
        Time.timeScale = (float)Const.RunnerMinTimeScale;

        // grey Steer Mode hud
        MGRunnerHudListener.Instance.ResetVars();

        AvatarSwitcherRunner.Instance.RegisterAvatars();
        // Player resolves to the avatar RegisterAvatars has just activated, so this order matters:
        // resetting before registering would reset the previous avatar.
        Player.ResetVars();
        MusicRunner.Instance.ResetVars();

    }

    private void Update()
    {
        UpdateHud();
    }

    void UpdateHud()
    {
        labelNumHits.text = RunnerScore.ToString();
        labelTapToBegin.enabled = Player.IsDead() || Player.IsIdle();
        UpdateHand();
    }
    void UpdateHand()
    {
        bool showHand = false;
        if (MGRunner.Instance.IsPlaying)
        {
            float playerX = Player.transform.position.x;
            foreach (GameObject obstacle in ObstacleSpawner.Instance.ObstacleList)
            {
                if (obstacle != null)
                {
                    float obsX = obstacle.transform.position.x;
                    // Only obstacles ahead of the player count. Example: a player at x 5 and an
                    // obstacle at x 10 give 5, which lies between 3 and 6.2, so the hand shows; an
                    // obstacle at x 12 gives 7 and does not.
                    if (obsX > playerX)
                    {
                        float distTemp = obsX - playerX;
                        if (distTemp > handDistRange.x && distTemp < handDistRange.y)
                        {
                            showHand = true;
                            break;
                        }
                    }
                }
            }
        }

        MGRunner.Instance.ShowHand(showHand);
    }

    public void OnTouch()
    {
        // Any tap hides the tutorial help panel, whatever the player's state.
        tutorialHelp.SetActive(false);
        if (Player.IsDead())
        {
            Restart();
        }
        else if (Player.IsIdle())
        {
            Player.Run();
        }
        else
        {
            Player.Attack();
        }
    }

    public void Restart()
    {
        StartCoroutine(RestartCoroutine());
    }

    IEnumerator RestartCoroutine()
    {
        Time.timeScale = (float)Const.RunnerMinTimeScale;
        ResetVars();
        MusicRunner.Instance.ResetVars();
        Player.ResetVars();

        FlurryAnalytics.Instance().LogEvent("Runner-OnRestart");

        yield break;
    }

    public void TogglePause()
    {
        paused = !paused;
        if (paused)
        {
            // A time scale of 0 stops physics and scaled timers; unpausing restores the scale from
            // before the pause.
            timeScaleBeforePause = Time.timeScale;
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = timeScaleBeforePause;
        }
    }

    public bool CanPause()
    {
        return true;
    }
}
