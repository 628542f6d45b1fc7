/*
 * Shows zero to three star objects. Awake hides them all, and SetStars turns any count outside 0
 * to 3 into zero.
 */
using UnityEngine;

public class FacebookNotSignedStarsController : MonoBehaviour
{
    public GameObject[] starsGOs;

    private static FacebookNotSignedStarsController _instance;
    public static FacebookNotSignedStarsController Instance { get { return _instance; } }

    void Awake()
    {
        _instance = this;
        ShowStars(0);
    }

    public void SetStars(int num)
    {
        if (num < 0 || num > 3)
        {
            num = 0;
        }

        ShowStars(num);
    }

    void ShowStars(int numStarsToShow)
    {
        for (int i = 1; i <= starsGOs.Length; i++)
        {
            // Star i (1-based) is shown when i is at most the count, so a count of 2 shows the
            // first two objects.
            bool bShow = (i <= numStarsToShow);
            starsGOs[i-1].SetActive(bShow);
        }
    }
}
