/*
 * Animates a row of friend faces. On enable, it puts the first friendsToShow friends back at their
 * stored positions and, after a short wait, sets the active ones from index 1 on to idle. A press
 * on the node plays their move animation and ignores further presses for 3.4 seconds.
 */
using UnityEngine;
using System.Collections;
using static Const;

public class FacebookFriendsNodeController : MonoBehaviour
{
    public GameObject nodeIdRef;

    public GameObject[] friends;
    public GameObject[] friendsTex;
    public Vector3[] friendsNodePos;

    public int friendsToShow = 4;

    /// <summary>
    /// Set by a press and cleared by DelayToReActiveNode or by the next enable.
    /// </summary>
    bool bIgnoreButton = false;

	void OnEnable()
    {

		bIgnoreButton = false;

		for(int t = 0; t < friendsToShow; t++)
		{
			friends[t].transform.localPosition = friendsNodePos[t];
		}

        StartCoroutine(Refresh());        
    }


    IEnumerator Refresh()
    {
        //we need to wait for all the app request initialization to finish
        yield return new WaitForSeconds(0.1f);

        // Index 0 is skipped here and in the press handler; only its position is reset in
        // OnEnable.
        for (int i = 1; i < friendsToShow; i++)
        {
            if (friends[i].activeInHierarchy)
            {
                friends[i].GetComponent<Animator>().SetBool("moveFaceAnim", false);
                friends[i].GetComponent<Animator>().SetBool("setOnIdle", true);
            }
        }
    }

    public void OnFacebookFriendNodePressed()
    {
        if(bIgnoreButton)
            return;

        bIgnoreButton = true;

        for (int i = 1; i < friendsToShow; i++)
        {
            if (friends[i].activeInHierarchy)
            {
                friends[i].GetComponent<Animator>().SetBool("setOnIdle", false);
                friends[i].GetComponent<Animator>().SetBool("moveFaceAnim", false);
                friends[i].GetComponent<Animator>().SetBool("moveFaceAnim", true);
            }
        }    

        StartCoroutine(DelayToReActiveNode());
    }

    IEnumerator DelayToReActiveNode()
    {
        yield return new WaitForSeconds(3.4f);
        bIgnoreButton = false;
    }
}
