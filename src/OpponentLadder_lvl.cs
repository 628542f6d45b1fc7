/*
 * Builds the opponent table for every round at Awake. Each entry of opponentsList becomes one
 * round whose slot count comes from numOpponentsList. Each slot gets a fixed or randomly drawn
 * champion plus a random reskin. Rounds and slots are filled in order, so random draws can check
 * what earlier rounds and earlier slots already hold. During play, GlobalVars.RoundId picks the
 * round, and PR and stats give opponent strength that rises with it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class OpponentLadder : MonoBehaviour
{
	public Const.OpponentType[] opponentsList;
	public int[] numOpponentsList;
	public RoundOpponents[] _roundOpponents;
	/// <summary>
	/// This is the slot count of the current round; any enemyId passed below must be under it.
	/// </summary>
	public int numOpponents { get { return _roundOpponents[(int)GlobalVars.Instance.RoundId].opponentInfoArray.Length; } }

	private static OpponentLadder _instance;
	public static OpponentLadder Instance { get { return _instance; } }

	/// <summary>
	/// Once the selected progression round reaches this value, the minimum PR is raised by
	/// pinchDifIncrementFactor of itself.
	/// </summary>
	public int pinchRoundInMap = 22;
	public float pinchDifIncrementFactor = 0.3f;
	public Vector2 PR_Range = new Vector2(60, 350);

	int PR
	{
		get
		{
			// The round index is divided by the round count. For example, round 10 of 40 gives t =
			// 0.25.
			ObscuredFloat t = (int)GlobalVars.Instance.RoundId/(float)opponentsList.Length;
			if(t < 0)
			{
				Debug.LogError("invalid interpolation t for opponents ladder (" + ((float)t) + ")");
			}

			t = Mathf.Clamp01(t);

			ObscuredFloat pr_min = PR_Range.x;
			if(GlobalVars.Instance.ProgressionSelectedRound >= pinchRoundInMap)
			{
				// The raise is truncated to an int. With the default 60 × 0.3 it is 18, so the
				// minimum becomes 78.
				ObscuredInt diff = (int)((float)pr_min * pinchDifIncrementFactor);
				if(diff < 0)
				{
					diff = 18;
				}

				pr_min += diff;
			}

			// Continuing the example, Lerp from 78 to 350 at t = 0.25 gives 78 + 272 × 0.25 = 146.
			int pr = (int)Mathf.Lerp(pr_min, PR_Range.y, t);

			return pr;
		}
	}

	public UpgradeStat[] stats
	{
		get
		{
			// A fresh array is built on every access, and PR is recomputed for each stat.
			UpgradeStat[] _stats = new UpgradeStat[GlobalVars.NumAvatarStatTypes];
			for(int i = 0; i < GlobalVars.NumAvatarStatTypes; i++)
			{
				// PR is split evenly by integer division. For example, 146 across four stat types
				// gives 36 each, and the remainder is dropped.
				_stats[i] = new UpgradeStat((Const.AvatarStatType)i, PR/GlobalVars.NumAvatarStatTypes);
			}
			return _stats;
		}
	}


	public Const.Champion GetChampion(int enemyId)
	{
		return _roundOpponents[(int)GlobalVars.Instance.RoundId].opponentInfoArray[enemyId].champion;
	}

	public int GetReskinId(int enemyId)
	{
		return _roundOpponents[(int)GlobalVars.Instance.RoundId].opponentInfoArray[enemyId].reskinId;
	}

	public int Length
	{
		get
		{
			return opponentsList.Length;
		}
	}

	void Awake()
	{
		// DontDestroyOnLoad keeps this object, and the table built once here, alive across scene
		// loads.
		DontDestroyOnLoad(this.gameObject);
		_instance = this;

		CreateLadder();
	}

	void CreateLadder()
	{
		// The round count comes from opponentsList, so numOpponentsList needs at least that many
		// entries.
		int numRounds = opponentsList.Length;
		_roundOpponents = new RoundOpponents[numRounds];
		for(int i = 0; i < numRounds; i++)
		{
			FillInOpponent(i);
		}
	}

	void FillInOpponent(int roundId)
	{
		_roundOpponents[roundId] = new RoundOpponents();

		int numOpponents = numOpponentsList[roundId];
		_roundOpponents[roundId].opponentInfoArray = new OpponentInfo[numOpponents];
		for(int i = 0; i < numOpponents; i++)
		{
			// Slots are filled in index order, so AlreadyUsedForThisRound only ever sees slots
			// already set.
			Const.Champion champion = CreateChampion(roundId, i);
			// The champion and round are passed but not used; the reskin id is 0 to 4 because the
			// upper bound is excluded.
			int reskinId = CreateReskin(champion, roundId);
			_roundOpponents[roundId].opponentInfoArray[i] = new OpponentInfo(champion, reskinId);
		}
	}

	Const.Champion CreateChampion(int roundId, int opponentId)
	{
		// The opponent type belongs to the whole round, so a fixed type gives every slot in that
		// round the same champion.
		Const.OpponentType opponentType = opponentsList[roundId];

		switch(opponentType)
		{
			case Const.OpponentType.Aldebaran: return Const.Champion.Aldebaran;
			case Const.OpponentType.Unuk: return Const.Champion.Unuk;
			case Const.OpponentType.Rigel: return Const.Champion.Rigel;
			case Const.OpponentType.Pollux: return Const.Champion.Pollux;

			case Const.OpponentType.Samurai: return Const.Champion.Samurai;
			case Const.OpponentType.Aztec: return Const.Champion.Aztec;
			case Const.OpponentType.Viking: return Const.Champion.Viking;
			case Const.OpponentType.Spartan: return Const.Champion.Spartan;

			case Const.OpponentType.Shark: return Const.Champion.Shark;
			case Const.OpponentType.Rhino: return Const.Champion.Rhino;
			case Const.OpponentType.Bull: return Const.Champion.Bull;
			case Const.OpponentType.Polar: return Const.Champion.Polar;

			// These group types draw a random champion from a set, with no repeats inside the
			// round.
			case Const.OpponentType.Any:
			case Const.OpponentType.TT:
			case Const.OpponentType.SH:
			case Const.OpponentType.BB: return CreateRandomOpponent(opponentType, roundId, opponentId);

			default:
				Debug.LogError("not supported " + opponentType.ToString());
				return Const.Champion.Shark;
		}
	}

	int CreateReskin(Const.Champion champion, int roundId)
	{
		return Random.Range(0, 5);
	}

	Const.Champion CreateRandomOpponent(Const.OpponentType opponentType, int roundId, int opponentId)
	{
		List<Const.Champion> auxList = new List<Const.Champion>();
		for(int i = 0; i < GlobalVars.NumChampions; i++)
		{
			Const.Champion aux_champion = (Const.Champion)i;
			
			if(opponentType == Const.OpponentType.Any)
			{
				// In Any mode, a BB champion is eligible only after it has appeared in an earlier
				// round. Other champions are eligible unless this round has already used them.
				if(IsBB(aux_champion) && !AlreadyPresented(aux_champion, roundId))
					continue;
				if(AlreadyUsedForThisRound(roundId, opponentId, aux_champion))
					continue;
				auxList.Add(aux_champion);
			}
			else if(opponentType == Const.OpponentType.TT)
			{
				if((aux_champion == Const.Champion.Samurai
				|| aux_champion == Const.Champion.Viking 
				|| aux_champion == Const.Champion.Aztec
				|| aux_champion == Const.Champion.Spartan) == false)
					continue;
				if(AlreadyUsedForThisRound(roundId, opponentId, aux_champion))
					continue;
				auxList.Add(aux_champion);
			}
			else if(opponentType == Const.OpponentType.SH)
			{
				if((aux_champion == Const.Champion.Shark
				|| aux_champion == Const.Champion.Bull 
				|| aux_champion == Const.Champion.Rhino
				|| aux_champion == Const.Champion.Polar) == false)
					continue;
				if(AlreadyUsedForThisRound(roundId, opponentId, aux_champion))
					continue;
				auxList.Add(aux_champion);
			}
			else if(opponentType == Const.OpponentType.BB)
			{
				if((aux_champion == Const.Champion.Aldebaran
				|| aux_champion == Const.Champion.Rigel 
				|| aux_champion == Const.Champion.Pollux
				|| aux_champion == Const.Champion.Unuk) == false)
					continue;
				if(AlreadyUsedForThisRound(roundId, opponentId, aux_champion))
					continue;
				auxList.Add(aux_champion);
			}
		}
		// The candidate list must not be empty. A four-member group can therefore fill at most
		// four slots of one round.
		int randomId = Random.Range(0, auxList.Count);
		return auxList[randomId];
	}

	bool IsBB(Const.Champion champion)
	{
		return champion == Const.Champion.Aldebaran
			|| champion == Const.Champion.Pollux
			|| champion == Const.Champion.Rigel
			|| champion == Const.Champion.Unuk;
	}

	bool AlreadyPresented(Const.Champion champion, int roundId)
	{
		// Only earlier rounds are scanned, and CreateLadder has already filled them.
		for(int i = 0; i < roundId; i++)
		{
			int numOpponents = numOpponentsList[i];
			for(int j = 0; j < numOpponents; j++)
			{
				if(_roundOpponents[i].opponentInfoArray[j].champion == champion)
					return true;
			}
		}
		return false;
	}

	bool AlreadyUsedForThisRound(int roundId, int opponentId, Const.Champion champion)
	{
		// Only slots 0 to opponentId - 1 of this round are compared.
		for(int i = 0; i < opponentId; i++)
		{
			if(_roundOpponents[roundId].opponentInfoArray[i].champion == champion)
				return true;
		}
		return false;
	}
}

/// <summary>
/// One slot's champion and reskin id.
/// </summary>
[System.Serializable]
public struct OpponentInfo
{
	public Const.Champion champion;
	public int reskinId;

	public OpponentInfo(Const.Champion champion, int reskinId)
	{
		this.champion = champion;
		this.reskinId = reskinId;
	}
}
