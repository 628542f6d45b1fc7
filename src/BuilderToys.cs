/*
 * Activates the single fighter builder whose array index equals the champion's enum value, after
 * deactivating all of them.
 */
using UnityEngine;

public class BuilderToys : MonoBehaviour
{
	//REFERENCES
	public FighterBuilder[] builders;

	void HideAll()
	{
		for (int i = 0; i <builders.Length; i++) {
			builders[i].gameObject.SetActive(false);
		}
	}

	public void ActivateToy(Const.Champion champion)
	{
		HideAll();
		builders[(int)champion].gameObject.SetActive(true);
	}

}
