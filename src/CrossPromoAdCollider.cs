/*
 * Each frame, toggles a collider object so it is active only while a cross promo ad is showing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CrossPromoAdCollider : MonoBehaviour 
{
	#region components

	public GameObject colliderGO;

	#endregion
	
	#region methods

	// Update is called once per frame
	void Update () 
	{
		// In the editor ShowingCrossPromo always reads false, so this keeps the object off there.
		if (colliderGO.activeInHierarchy && !AdMgr.ShowingCrossPromo)
			colliderGO.SetActive(false);
		if (!colliderGO.activeInHierarchy && AdMgr.ShowingCrossPromo)
			colliderGO.SetActive(true);
	}
	#endregion
}
