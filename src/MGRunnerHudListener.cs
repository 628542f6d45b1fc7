/*
 * Connects the runner HUD to MGRunner: taps and pause requests go to it, and restart and quit are
 * logged to analytics. ResetVars brings the HUD back with the pause panel hidden.
 */
using UnityEngine;
using System.Collections;

public class MGRunnerHudListener : MonoBehaviour
{
    [SerializeField]
    GameObject hud;

    [SerializeField]
    GameObject pause;

    [SerializeField]
    UIButton pauseButton;

    private static MGRunnerHudListener _instance;

    public static MGRunnerHudListener Instance
    {
        get
        {
            if (_instance == null)
            {
                // Search for instance
                _instance = FindObjectOfType(typeof(MGRunnerHudListener)) as MGRunnerHudListener;
            }
            return _instance;
        }
    }

    void Awake()
    {
    }

    void OnTouch()
    {
        MGRunner.Instance.OnTouch();
    }

    public void ResetVars()
    {
        if (hud)
        {
            hud.SetActive(true);
        }
        if (pause)
        {
            pause.SetActive(false);
        }

        StartCoroutine(OnActivateHud());
    }

    IEnumerator OnActivateHud()
    {
        yield break;
    }

    public void HideHud()
    {
        if (hud)
        {
            hud.SetActive(false);
        }
    }

    void OnTogglePause()
    {
        if (!MGRunner.Instance.CanPause())
        {
            return;
        }
        MGRunner.Instance.TogglePause();
        // The pause panel follows the flag as it stands after the toggle, so it shows when the
        // game has just paused.
        pause.SetActive(MGRunner.Instance.paused);

        FlurryAnalytics.Instance().LogEvent("HUDRunner-Pause");
    }

    IEnumerator OnRestart()
    {
        FlurryAnalytics.Instance().LogEvent("HUDRunner-OnRestart");

        MGRunner.Instance.Restart();

        yield break;
    }

    void OnQuitGame()
    {
        ObstacleSpawner.Instance.DestroyAllObstacles();

        FlurryAnalytics.Instance().LogEvent("HUDRunner-OnQuitGame");
        // Time scale is global and survives scene loads, so it is set back to normal speed before
        // leaving; otherwise a pause or the runner's scale would carry into the stage.
        Time.timeScale = 1;
        PersistentSceneMgr.Instance.LoadStage();
    }
}
