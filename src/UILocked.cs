/*
 * Each frame, shows the child overlay while the player's champion is not purchased; IsLocked
 * reports that overlay's own active state.
 */
using UnityEngine;

public class UILocked : MonoBehaviour
{
	[SerializeField]
    private GameObject child;

	void Update()
	{
		if (GlobalVars.Instance.GetTBIsPurchased (GlobalVars.Instance.GetPlayerChampion ())) {
            child.SetActive(false);
		}
		else {
            child.SetActive(true);
		}
	}

    public bool IsLocked()
    {
        // Reflects the state set by the most recent Update, not a fresh purchase check.
        return child.activeSelf;
    }
}
