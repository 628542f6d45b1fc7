/*
 * One timing-result graphic. On start it registers with the feedback manager and deactivates
 * itself. It then stays hidden until the manager selects it by timing state and calls Show.
 */
using UnityEngine;

public class ButtonFeedback : MonoBehaviour
{
    public Const.TimingState timingState;


    void Start()
    {
        ButtonFeedbackMgr.Instance.RegisterFeedback(this);
        gameObject.SetActive(false);
    }

    void OnDestroy()
    {
        // Looked up without Instance, which would create a new manager during teardown.
        ButtonFeedbackMgr mgr = FindObjectOfType(typeof(ButtonFeedbackMgr)) as ButtonFeedbackMgr;
        if (mgr)
            mgr.UnregisterFeedback(this);
    }

    public void Show()
    {
        UITweener[] tweeners = GetComponents<UITweener>();
        for (int i = 0; i < tweeners.Length; i++)
        {
            // Rewinds and samples every tween on this object before it is activated, so a repeat
            // Show starts from the first frame.
            tweeners[i].ResetToBeginning();
            tweeners[i].Sample(tweeners[i].tweenFactor, false);
            tweeners[i].PlayForward();
        }


        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);

    }
}
