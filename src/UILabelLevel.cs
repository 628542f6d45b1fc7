/*
 * Keeps a label showing the player's level, checking GlobalVars about once a second and on each
 * enable, and rewrites the text only when the level changed.
 */
using UnityEngine;

public class UILabelLevel : MonoBehaviour {

    private UILabel _label;
    private bool bNeedsRefresh = false;
    float t, updatePeriod = 1.0f;
    int cachedLvl = -1;

    void Awake()
    {
        _label = gameObject.GetComponent<UILabel>();
    }

    void OnEnable()
    {
        bNeedsRefresh = true;
    }

    void Update()
    {
        // The timer advances in unscaled time, and only while the time scale is above zero.
        if (Time.timeScale > Mathf.Epsilon)
        {
            t += Time.unscaledDeltaTime;
            if (t >= updatePeriod)
            {
                t = 0;
                bNeedsRefresh = true;
            }
        }

        if (bNeedsRefresh && GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        bNeedsRefresh = false;

        // cachedLvl starts at -1, so the first refresh always writes the text.
        if (cachedLvl != GlobalVars.Instance.Level)
        {
            cachedLvl = GlobalVars.Instance.Level;
            _label.text = "Level " + cachedLvl.ToString();
        }
        
    }

}
