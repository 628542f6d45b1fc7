/*
 * Keeps a registry of GameFeedback objects and shows or hides the one whose gameState matches the
 * requested state.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameFeedbackMgr : MonoBehaviour
{
    static GameFeedbackMgr _instance = null;

	/// <summary>
	/// Searches the scene first; if no manager exists, it creates a hidden one that is not saved.
	/// </summary>
	public static GameFeedbackMgr  Instance     // Returns the static instance of this script
    {
  		get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GameFeedbackMgr)) as GameFeedbackMgr;
                if (_instance == null)
                {
                    _instance = new GameObject("_GameFeedbackMgr").AddComponent<GameFeedbackMgr>();
                    _instance.gameObject.hideFlags = HideFlags.HideAndDontSave;
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Filled and emptied by the GameFeedback objects themselves as they start and are destroyed.
    /// </summary>
    List<GameFeedback> feedbacks = new List<GameFeedback>();


    virtual public void Awake()
    {
    }


    public void RegisterFeedback(GameFeedback feedback)
    {
        feedbacks.Add(feedback);
    }

    public void UnregisterFeedback(GameFeedback feedback)
    {
        feedbacks.Remove(feedback);
    }

    public void ShowFeedback(Const.GameState gameState)
    {
        // Find returns the first match, so when two feedbacks share a state only the first is
        // used.
        GameFeedback gameFeedback = feedbacks.Find(delegate(GameFeedback i){ return i.gameState == gameState;});
        // A state with no registered feedback is ignored.
        if (!gameFeedback) return;
        gameFeedback.Show();
        // Showing any game feedback also hides all button feedback.
        ButtonFeedbackMgr.Instance.HideAllFeedback();
    }


    public void HideFeedback(Const.GameState gameState)
    {
        GameFeedback gameFeedback = feedbacks.Find(delegate(GameFeedback i){ return i.gameState == gameState;});
        if (!gameFeedback) return;
        gameFeedback.Hide();
    }
}
