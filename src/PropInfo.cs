using UnityEngine;

//potential props available for unlock inside capsule
[System.Serializable]
public struct PropInfo
{
	public string name;
	public Texture texture;
}
