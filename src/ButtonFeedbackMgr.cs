/*
 * Routes a timing result to three things: its sound, an optional too-early or too-late tutorial
 * popup, and the matching feedback graphic. Graphics add and remove themselves through the
 * register calls, and they are kept in a plain list that is searched by timing state. The instance
 * is found in the scene on first access. If there is none, it is created on an object that is
 * hidden and not saved.
 */
using UnityEngine;
using System.Collections.Generic;

public class ButtonFeedbackMgr : MonoBehaviour
{
    static ButtonFeedbackMgr _instance;
    public static ButtonFeedbackMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ButtonFeedbackMgr)) as ButtonFeedbackMgr;
                if (_instance == null)
                {
                    _instance = new GameObject("_ButtonFeedbackMgr").AddComponent<ButtonFeedbackMgr>();
                    _instance.gameObject.hideFlags = HideFlags.HideAndDontSave;
                }
            }
            return _instance;
        }
    }

    List<ButtonFeedback> feedbacks = new List<ButtonFeedback>();
    PieButtonSfx _btnSfx;

    PieButtonSfx btnSfx
    {
        get
        {
            // The sound component is searched for again whenever the cached reference is missing
            // or destroyed, so a sound object that appears later is still found.
            if (!_btnSfx)
            {
                _btnSfx = FindObjectOfType(typeof(PieButtonSfx)) as PieButtonSfx;
            }
            return _btnSfx;
        }
    }

    public void RegisterFeedback(ButtonFeedback feedback)
    {
        feedbacks.Add(feedback);
    }

    public void UnregisterFeedback(ButtonFeedback feedback)
    {
        feedbacks.Remove(feedback);
    }

    public void ShowFeedback(Const.TimingState timingState)
    {
        if (btnSfx)
        {
            btnSfx.PlayResultSfx(timingState);
        }

        if (GlobalVars.Instance && GlobalVars.Instance.ShowTutorialPopups())
        {
            switch (timingState)
            {
                case Const.TimingState.Early:
                    HudListener.Instance.ShowTutorialPopup(Const.TutorialPopupType.TooEarly);
                    break;
                case Const.TimingState.Late:
                    HudListener.Instance.ShowTutorialPopup(Const.TutorialPopupType.TooLate);
                    break;
                default:
                    break;
            }
        }

        // Find returns the first graphic whose state matches, so with duplicates only the earliest
        // registered one shows. If none matches, an error is logged after the sound and popup have
        // already run.
        ButtonFeedback feedback = feedbacks.Find(i => i.timingState == timingState);
        if (!feedback)
        {
            Debug.LogError("could not find " + timingState.ToString() + " timing");
            return;
        }
        feedback.Show();
    }

    public void HideAllFeedback()
    {
        for (int i = 0; i < feedbacks.Count; i++)
        {
            feedbacks[i].Hide();
        }
    }
}
