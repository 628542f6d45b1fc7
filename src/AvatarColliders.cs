/*
 * Spawns one collider object under each listed bone once GlobalVars reports player prefs loaded
 * and OnGame true, and lets callers rescale all of them together. Update checks each frame until
 * Refresh has run once. UpdateScale does nothing before that, because the list is still null. The
 * collider whose bone index equals grabberColliderId also gets a GrabberCollider.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class AvatarColliders : MonoBehaviour
{
	public Object colliderPrefab;
	public GameObject[] colliderBones;

	private List<GameObject> colliders;
	private bool bNeedsRefresh;

	public float scale = 120;

	public int grabberColliderId = -1;

	void Start()
	{
		bNeedsRefresh = true;
	}
	void Update()
	{
		ObscuredBool onTheGame = (GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs && GlobalVars.Instance.OnGame());
		if (bNeedsRefresh && onTheGame) {
			Refresh();	
		}
	}
	public void UpdateScale(float scaleFactor)
	{
		if (colliders == null)
			return;
		
		if (colliders.Count == 0) {
			Debug.LogError("THIS SHOUL\tD NOT HAPPEN!! zero collider to check for " + name);
			return;
		}

		// Factors above 1.2 or below 0.1 shrink every collider to zero scale. For example, 0.5
		// with scale 120 gives 60 per axis.
		if (scaleFactor > 1.2f || scaleFactor < 0.1f) {
			UpdateColliderScales(0.0f);
		} else {
			UpdateColliderScales(scaleFactor);
		}
	}
	private void UpdateColliderScales(float scaleFactor)
	{
		for (int j = 0; j < colliders.Count; j++)
			colliders [j].transform.localScale = Vector3.one * scale * scaleFactor;
	}
	private void Refresh()
	{
		bNeedsRefresh = false;

		colliders = new List<GameObject>();

		// add as children, position them to same as bones

        var gid = 0;
        for (int i = 0; i < colliderBones.Length; i++)
        {
			var colliderGO = Instantiate(colliderPrefab) as GameObject;
			colliderGO.layer = gameObject.layer;

			colliderGO.transform.parent = colliderBones[i].transform;
			
			colliderGO.transform.localPosition = Vector3.zero;
			colliderGO.transform.localRotation = Quaternion.identity;
			colliderGO.transform.localScale = Vector3.one * scale;

			colliderGO.name = colliderBones [i].name + "_collider";

			colliders.Add(colliderGO);

            // The default of -1 means no collider gets a GrabberCollider; gid always equals the
            // bone index i.
            if (grabberColliderId >= 0)
            {
                if (grabberColliderId == gid)
                {
				    colliderGO.AddComponent<GrabberCollider>();
			    }
            }
            gid += 1;
        }
	}

}
