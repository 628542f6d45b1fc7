/*
 * Marker component; AvatarColliders adds it to the chosen grabber collider.
 */
using UnityEngine;

public class GrabberCollider : MonoBehaviour
{
	public GrabberCollider()
	{
	}
}
