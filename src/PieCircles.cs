/*
 * Scale values for the good and perfect pie circles.
 */
using UnityEngine;

[System.Serializable]
public struct PieCircles
{
    public float goodScale;
    public float perfectScale;
}
