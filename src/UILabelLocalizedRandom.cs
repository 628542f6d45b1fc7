/*
 * Shows the localized text of a randomly chosen key. When changeWhileShowing is set, it picks
 * again every randomChangeTimer seconds, so with the default of 6 the text can change about every
 * 6 seconds and may repeat the same key.
 */
using UnityEngine;

using SmartLocalization;

public class UILabelLocalizedRandom : MonoBehaviour
{
    public bool changeWhileShowing;
    UILabel label;
    [SerializeField]
    string[] keys;
    [SerializeField]
    Const.FormatStyle formatStyle;
    public float randomChangeTimer = 6f;
    float timeForNextChange = -1f;
    private void Awake()
    {
        label = GetComponent<UILabel>();
        SetRandomKey();

        if (changeWhileShowing)
        {
            timeForNextChange = randomChangeTimer;
        }
    }

    void SetRandomKey()
    {
        if (keys.Length > 0)
        {
            int id = Random.Range(0, keys.Length);


            // An empty key entry leaves the previous text on the label.
            if (keys[id].Length > 0)
            {
                string rawText = LocalizationMgr.Instance.GetTextValue(keys[id]);

                // apply text style
                label.text = Const.ApplyFormatStyle(rawText, formatStyle);
            }
        }
    }

    void Update()
    {
        if (changeWhileShowing)
        {
            timeForNextChange -= Time.deltaTime;
            if (timeForNextChange <= 0f)
            {
                timeForNextChange = randomChangeTimer;

                SetRandomKey();
            }
        }
    }
}
