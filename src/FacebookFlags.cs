/*
 * Pairs a country string with its flag texture.
 */
using UnityEngine;

[System.Serializable]
public struct FacebookFlags
{
	public string country;
	public Texture FlagTex;
}
