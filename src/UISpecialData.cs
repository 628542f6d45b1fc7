/*
 * Holds a champion and a special type set on its object.
 */
using UnityEngine;

public class UISpecialData : MonoBehaviour {
    public Const.Champion champion;
    public Const.SpecialType specialType;
}
