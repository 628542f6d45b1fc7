/*
 * Shows only one champion's silhouette: it hides all of them first, then indexes the array by the
 * champion's enum value.
 */
using UnityEngine;

public class BuilderSilhouettes : MonoBehaviour
{
	//REFERENCES
	public UISilhouetteFiller[] silhouettes;

	void HideAll()
	{
		for (int i = 0; i <silhouettes.Length; i++) {
			silhouettes[i].gameObject.SetActive(false);
		}
	}
	
	public void ActivateSilhouette(Const.Champion champion)
	{
		HideAll();
		silhouettes[(int)champion].gameObject.SetActive(true);
	}

}
