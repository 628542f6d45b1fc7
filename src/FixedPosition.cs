/*
 * Each LateUpdate clamps the fighter's local position: y never below zero, z always zero, x zero
 * for menu fighters, and an idle fighter eased back down to y = 0 using unscaled time.
 */
using UnityEngine;

public class FixedPosition : MonoBehaviour 
{
	private Fighter _fighter;
	private float _posy;
	private float speed = 5f;

	void Awake()
	{
		_fighter = GetComponent<Fighter>();
	}

	void LateUpdate () 
	{
		Vector3 pos = transform.localPosition;

		//inital y position is to be accurate for ground hitption
		if(pos.y < 0) 
		{
			pos.y = 0;
			_posy = pos.y;
		} 

		if(_fighter.IsIdle())
		{
			_posy = 0;
		}else
		{
			_posy = pos.y;
		}
		
		if(_posy != pos.y)
		{
			pos.y = Mathf.Lerp(pos.y, _posy, Time.unscaledDeltaTime *speed);
		}

		if(_fighter.isMenuFighter)
		{
			pos.x = 0;
		}

		pos.z = 0;

		transform.localPosition = pos;


	}
}
