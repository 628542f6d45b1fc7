/*
 * Makes one UI object stand for the feedback of a single game state: it registers with
 * GameFeedbackMgr and hides itself at Start, and Show replays its tweens from the beginning.
 */
using UnityEngine;

public class GameFeedback : MonoBehaviour 
{

    public Const.GameState gameState;

	// Use this for initialization
	void Start () 
	{
        GameFeedbackMgr.Instance.RegisterFeedback(this);
        gameObject.SetActive(false);
	}


    void OnDestroy()
    {
        // Looked up without Instance, which would create a new manager during teardown.
        GameFeedbackMgr mgr = FindObjectOfType(typeof(GameFeedbackMgr)) as GameFeedbackMgr;
        if (mgr)
            mgr.UnregisterFeedback(this);
    }
	
    public void Show()
    {
        UITweener[] tweens = gameObject.GetComponents<UITweener>();

        for (int i = 0; i < tweens.Length; ++i)
        {
            // The tween is reset and sampled before playing, so the first visible frame shows the
            // start pose rather than the end of the last play.
            tweens[i].ResetToBeginning();
            tweens[i].Sample(tweens[i].tweenFactor, false);

            tweens[i].PlayForward();
        }

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
