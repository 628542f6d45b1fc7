using UnityEngine;

/// <summary>
/// The cinematic cameras a fighter carries: child objects with a CinematicSmoothFollow (and a camera
/// drawn over the main one). A special attack switches one on at random; moving forward switches
/// them all off. They start off.
/// </summary>
public class CinematicCameras : MonoBehaviour
{
	private GameObject[] cameras;

	void Awake()
	{
		CinematicSmoothFollow[] follows = GetComponentsInChildren<CinematicSmoothFollow>(true);
		cameras = new GameObject[follows.Length];
		for (int i = 0; i < follows.Length; i++)
		{
			cameras[i] = follows[i].gameObject;
		}
		DeactivateAllCameras();
	}

	public void ActivateRandomCamera()
	{
		if (cameras.Length == 0)
		{
			return;
		}
		DeactivateAllCameras();
		cameras[Random.Range(0, cameras.Length)].SetActive(true);
	}

	public void DeactivateAllCameras()
	{
		for (int i = 0; i < cameras.Length; i++)
		{
			cameras[i].SetActive(false);
		}
	}
}
