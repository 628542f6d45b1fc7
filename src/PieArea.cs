/*
 * Holds the good and perfect values of a pie area.
 */
using UnityEngine;

[System.Serializable]
public struct PieArea
{
	public float good;
	public float perfect;
}
