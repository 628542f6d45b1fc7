/*
 * Forwards this object's trigger hits to a Fighter, which RegisterFighter must set before the
 * first hit.
 */
using UnityEngine;

public class FighterColliderDetection : MonoBehaviour
{
	private Fighter _fighter;

	public void RegisterFighter(Fighter parent)
	{
		_fighter = parent;
	}

	void OnTriggerEnter(Collider other)
	{
		_fighter.OnColliderHit(other);
	}
}
