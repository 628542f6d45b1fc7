/*
 * Spawns one copy of fxPrefab at a bone and, while that copy exists, moves it onto the bone every
 * frame, copying the bone's rotation only when boneRotation is set.
 */
using UnityEngine;

public class AttachFx : MonoBehaviour 
{
	[SerializeField]
	private Object fxPrefab;
	[SerializeField]
	private Transform bone;
	
	public bool boneRotation;
	private GameObject fxGO;

	public void SpawnFx()
	{
		fxGO = (GameObject)Instantiate(fxPrefab, bone.transform.position, Quaternion.identity);
	}

	public void DestroyFx()
	{
		if(fxGO != null) Destroy(fxGO);
	}
	
	void Update () 
	{
		if(fxGO)
		{
			fxGO.transform.position = bone.transform.position;
			if(boneRotation)
			{
				fxGO.transform.rotation = bone.transform.rotation;
			}
		}
	}
	
	//alert preStartBattle, use in case index fuck up
	public static void DestroyAllFx()
	{
		// FindObjectsOfTypeAll also returns inactive components, so effects owned by disabled
		// objects are removed too.
		AttachFx[] scripts = (AttachFx[])Resources.FindObjectsOfTypeAll(typeof(AttachFx));
		for (int i = 0; i < scripts.Length; i++) 
		{
			scripts[i].DestroyFx();
		}
	}
}
