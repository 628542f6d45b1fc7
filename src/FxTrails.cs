/*
 * Instantiates trailPrefab under bones and zeroes its local position so each trail starts at its
 * bone; CreateTrails covers every bone, CreateTrail one bone by index.
 */
using UnityEngine;

public class FxTrails : MonoBehaviour 
{
	public Transform[] bones;
	public Object trailPrefab;

	private GameObject[] _trailsGO;
	
	public void CreateTrails()
	{
		if(_trailsGO != null) _trailsGO = new GameObject[bones.Length];

		GameObject go;
		for (int i = 0; i < bones.Length; i++) 
		{
			go = (GameObject)Instantiate(trailPrefab);
			go.transform.parent = bones[i];
			go.transform.localPosition = Vector3.zero;
		}
	}
	
	public void CreateTrail(int id)
	{
		GameObject go = (GameObject)Instantiate(trailPrefab);
		// id must be a valid index into bones.
		go.transform.parent = bones[id];
		go.transform.localPosition = Vector3.zero;
	}
}
