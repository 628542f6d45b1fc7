/*
 * Tracks per-player attack counts by attack type and a first-hit bonus flag, which Reset clears
 * together.
 */
using UnityEngine;

public class PlayerStats {
	
	public bool firstHitBonus;
	/// <summary>
	/// Indexed by attack type, and its length matches the loop bound that Reset uses.
	/// </summary>
	public int[] numAttacks = new int[GlobalVars.NumAttackTypes];

	public PlayerStats() {
	}
	
	public void Reset() {
		for (int attackType=0; attackType<GlobalVars.NumAttackTypes; attackType++) {
			numAttacks[attackType] = 0;
		}
		firstHitBonus = false;
	}
}
