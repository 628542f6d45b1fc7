/*
 * When this HUD is enabled after game over, a coroutine reveals the star widgets one at a time
 * with a fixed delay, up to the number of stars won for the round. Disabling the HUD hides them
 * again.
 */
using UnityEngine;
using System.Collections;

public class HudFinishingStars : MonoBehaviour {
	
	public UIWidget[] stars;
	private float _timeBetweenStars = 0.6f;
	
	void OnEnable()
	{
		if(Game.Instance.IsGameOver)
		{
			StartCoroutine(ShowStarsAnimation());
		}
	}
	
	void OnDisable()
	{
		HideAllStars();
	}
	
	private void HideAllStars()
	{
		for(int i=0; i < 3; ++i)
		{
			stars[i].gameObject.SetActive(false);
		}
	}

	private IEnumerator ShowStarsAnimation()
	{
		// Stars are read for the index RoundId minus one. Without GlobalVars, all three stars are
		// shown.
		int numWonStars = GlobalVars.Instance ? GlobalVars.Instance.GetStars((int)GlobalVars.Instance.RoundId - 1) : 3;
		int starId = 0;
		while(starId < 3)
		{
			bool bShowEnabled = starId < numWonStars;
			
			if(!bShowEnabled)
				yield break;
			
			stars[starId].gameObject.SetActive(true);
			stars[starId].transform.GetChild(0).gameObject.SetActive(true);
			if(starId < 2)
				yield return new WaitForSeconds(_timeBetweenStars);
			++starId;
		}
	}
}
