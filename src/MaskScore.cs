/*
 * Records the score reached in a given round.
 */
using UnityEngine;

public struct MaskScore
{
	public int round;
	public int score;
}
