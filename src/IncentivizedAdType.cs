/*
 * Kinds of rewarded ad: a battery refill or a character refill.
 */
using UnityEngine;

public enum IncentivizedAdType
{
    BatteryRefill,
    CharacterRefill
}
