/*
 * TurnOn parents a fresh copy of fxPrefab under each bone and restarts the ttl countdown; Update
 * then destroys all copies together once the countdown reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class FxBank : MonoBehaviour 
{
	public GameObject[] bones;
	public Object fxPrefab;

	public float ttl = 1f;
	private float timer;
	
	private List<GameObject> fxs; 

	void Start () 
	{
		fxs = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(timer > 0)
		{
			timer -= Time.deltaTime;

			if(timer <= 0)
			{
				for (int i = 0; i < fxs.Count; i++) 
				{
					Destroy(fxs[i]);
				}

				fxs.Clear();
			}

		}
	}

	private void TurnOn()
	{
		// Calling this again before expiry restarts the timer, so earlier copies live until the
		// later countdown ends.
		timer = ttl;

		for (int i = 0; i < bones.Length; i++) 
		{
			GameObject tmpGO = (GameObject)Instantiate(fxPrefab);
			tmpGO.transform.parent = bones[i].transform;
			fxs.Add(tmpGO);
		}
	}
}
