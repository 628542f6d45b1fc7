/*
 * One parsed coin price for a champion's upgrade part at a given level.
 */
using UnityEngine;

[System.Serializable]
public struct ParsedUpgradeCost
{
    public Const.Champion champion;
    public Const.UpgradePart upgradePart;
    public int levelId;
    public int priceCoins;
}
