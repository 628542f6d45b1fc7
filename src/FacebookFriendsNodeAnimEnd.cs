/*
 * Switches this object's Animator from the face-move state to idle.
 */
using UnityEngine;

public class FacebookFriendsNodeAnimEnd : MonoBehaviour
{
	public void OnAnimEnd()
	{
		GetComponent<Animator>().SetBool("moveFaceAnim", false);
		GetComponent<Animator>().SetBool("setOnIdle", true);
	}

}
