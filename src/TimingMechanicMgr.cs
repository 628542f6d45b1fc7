/*
 * Holds the timing mechanics and picks one at random each time it shows, limited by progression.
 * It forwards pause and resume to the active one and stores the good-or-perfect streak that the
 * mechanics update. Enabling the manager hides every mechanic.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class TimingMechanicMgr : MonoBehaviour
{
    static TimingMechanicMgr _instance;
	
	public TimingMechanicAction[] timingMechanics;
	public int activeTimingMechanicId;

    int numGoodOrPerfectHits;


    /// <summary>
    /// True if any mechanic's object is active in the hierarchy, not only the current one.
    /// </summary>
    public bool IsShowing
    {
        get
        {
            for (int i = 0; i < timingMechanics.Length; i++)
            {
                if (timingMechanics[i].gameObject.activeInHierarchy)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public static TimingMechanicMgr Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        // Instance stays null until this Awake runs.
        _instance = this;
    }
	
	public TimingMechanicAction CurrentTimingMechanic
	{
		get
		{
			return timingMechanics[activeTimingMechanicId];
		}
	}

    public int NumGoodOrPerfectHits
    {
        get
        {
            return numGoodOrPerfectHits;
        }
        set
        {
            numGoodOrPerfectHits = value;
        }
    }

    void OnEnable()
    {
        HideAll();
    }

    public void HideAll()
	{
		for (int i = 0; i < timingMechanics.Length; i++)
		{
			timingMechanics[i].gameObject.SetActive(false);
		}
	}
	
	public void Show()
	{
        // A roll from 0 to 1 is split into thirds. At or above 0.66 it picks index 1 if circles
        // are unlocked; at or above 0.33 it picks index 2 if the bar is unlocked; otherwise it
        // picks index 0. For example, a roll of 0.8 with only the bar unlocked fails the first
        // test and picks 2.
        ObscuredFloat circlesChance = UnityEngine.Random.Range(0.0f, 1.0f);

        if ((float)circlesChance >= 0.66f && GlobalVars.Instance && GlobalVars.Instance.ProgressionReachedRound >= Const.ProgressionRound_Timing_Circles)
        {
            activeTimingMechanicId = 1; //circles, no bar in intro tutorial
        }
        else if ((float)circlesChance >= 0.33f && GlobalVars.Instance && GlobalVars.Instance.ProgressionReachedRound >= Const.ProgressionRound_Timing_Bar)
        {
            activeTimingMechanicId = 2; //tap bar, bar in intro tutorial
        }
        else
        {
            activeTimingMechanicId = 0; //default circle, default circle in intro
        }

        // On exactly the unlock round for circles or for the bar, the random pick is overridden.
        // The bar check comes last, so it wins if both constants are equal.
        if (GlobalVars.Instance && GlobalVars.Instance && GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_Timing_Circles)
        {
            activeTimingMechanicId = 1; //circles, no bar in intro tutorial
        }

        if (GlobalVars.Instance && GlobalVars.Instance && GlobalVars.Instance.ProgressionReachedRound == Const.ProgressionRound_Timing_Bar)
        {
            activeTimingMechanicId = 2; //tap bar, bar in intro tutorial
        }

        timingMechanics[activeTimingMechanicId].ShowTimingMechanic();
	}
	
	public void Reset()
	{
		for (int i = 0; i < timingMechanics.Length; i++)
		{
			timingMechanics[i].ResetVars();
		}
	}

    public void OnPause()
    {
        timingMechanics[activeTimingMechanicId].OnPause();
    }

    public void OnResume()
    {
        timingMechanics[activeTimingMechanicId].OnResume();
    }
}
