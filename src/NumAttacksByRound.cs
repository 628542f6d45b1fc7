/*
 * Gives one difficulty's attack count, which grows with the rounds progress held in GlobalVars.
 */
using UnityEngine;

public class NumAttacksByRound : MonoBehaviour 
{
	[SerializeField] private Const.Difficulty _difficulty;
	public Const.Difficulty Difficulty { get { return _difficulty; } }

	[SerializeField] private Vector2 numAttacksRange;

	public int GetNumAttacks()
	{
		// Mathf.Lerp clamps progress to 0..1, and the cast truncates. A range of (1, 4) at
		// progress 0.5 gives 2.5, which becomes 2.
		int numAttacks = (int)Mathf.Lerp(numAttacksRange.x, numAttacksRange.y, GlobalVars.Instance.GetRoundsProgress());
		return (numAttacks);
	}
}
