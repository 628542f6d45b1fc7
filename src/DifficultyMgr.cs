/*
 * Works out how many combo attacks an opponent gets. The total is a base count for the current
 * difficulty plus a bonus that grows with how far the opponent's PR is above the player's. Awake
 * sets the singleton and gathers the per-difficulty NumAttacksByRound children, so
 * GetNumComboAttacks needs Awake to have run first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class DifficultyMgr : MonoBehaviour 
{
	private static DifficultyMgr _instance;
	public static DifficultyMgr Instance { get { return _instance; } }

	[SerializeField] private List<NumAttacksByRound> _numAttacksByRound;

	void Awake()
	{
		_instance = this;
		_numAttacksByRound = GetComponentsInChildren<NumAttacksByRound>().ToList();
	}

	public int GetNumComboAttacks()
	{
		ObscuredInt baseAttacksCount;
		if(GlobalVars.Instance.Difficulty == Const.Difficulty.SureLose)
		{
			baseAttacksCount = 2;
		}
		else if(GlobalVars.Instance.Difficulty == Const.Difficulty.SureWin)
		{
			baseAttacksCount = 0;
		}
		else
		{
			// The two fixed difficulties above skip this lookup; every other difficulty needs a
			// matching child.
			NumAttacksByRound numAttacksByRound = _numAttacksByRound.Find(i => i.Difficulty == GlobalVars.Instance.Difficulty);
			if(numAttacksByRound == null)
			{
				Debug.LogError("THIS SHOULD NEVER HAPPEN!!! Could not find combo attacks for dif:" + GlobalVars.Instance.Difficulty);
			}
			baseAttacksCount = numAttacksByRound.GetNumAttacks();
		}

		ObscuredInt attacksCountByPR;
		ObscuredInt playerPR = GlobalVars.Instance.GetPlayerPR();
		ObscuredInt opponentPR = GlobalVars.Instance.GetOpponentPR();

		if(playerPR >= opponentPR)
		{
			attacksCountByPR = 0;
		}
		else
		{
			// This difference is always positive here. For example, player 100 and opponent 135
			// give 35, which falls in the 21 to 40 band and adds 2.
			ObscuredInt diffPR = GlobalVars.Instance.GetOpponentPR() - GlobalVars.Instance.GetPlayerPR();
			if(diffPR <= 20)
			{
				attacksCountByPR = 1;
			}
			else if(diffPR <= 40)
			{
				attacksCountByPR = 2;
			}
			else
			{
				attacksCountByPR = 3;
			}
		}

		ObscuredInt numComboAttacks = baseAttacksCount + attacksCountByPR;
		return numComboAttacks;
	}
}
