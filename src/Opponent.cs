/*
 * Identifies a rival by champion and reskin id.
 */
using UnityEngine;

[System.Serializable]
public struct Opponent
{
    public int reskinId;
    public Const.Champion champion;
};
