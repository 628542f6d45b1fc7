/*
 * Fills a UILabel with the text for its key in the current language, substituting a placeholder
 * and applying a format style. It redoes this on a language change, on enable when configured, and
 * on the next Update after Key is set.
 */
using UnityEngine;

using SmartLocalization;

public class UILabelLocalized : MonoBehaviour
{
    UILabel label;
    [SerializeField]
    bool refreshOnEnable;
    [SerializeField]
    string key;
    [SerializeField]
    string replaceString;
    [SerializeField]
    Const.ReplaceStringType replaceStringType;
    [SerializeField]
    Const.FormatStyle formatStyle;

    bool bNeedsRefresh;

    private void Awake()
    {
        label = GetComponent<UILabel>();
        LocalizationMgr.Instance.OnChangeLanguage += Localize;
        bNeedsRefresh = true;
        Localize();
    }

    private void OnDestroy()
    {
        LocalizationMgr.Instance.OnChangeLanguage -= Localize;
    }

    private void OnEnable()
    {
        if (refreshOnEnable)
        {
            bNeedsRefresh = true;
            Localize();
        }
    }

    private void Update()
    {
        if (bNeedsRefresh)
        {
            Localize();
        }
    }

    /// <summary>
    /// The LanguageManager parameter lets this method serve as the language-change handler and is
    /// ignored. An empty key leaves the label text as it is.
    /// </summary>
    void Localize(LanguageManager thisLanguage = null)
    {
        bNeedsRefresh = false;

        if (key.Length > 0)
        {
            string rawText = LocalizationMgr.Instance.GetTextValue(key);

            if (replaceString != null && replaceString.Length > 0)
            {
                rawText = rawText.Replace(replaceString, StringReplacer.GetReplaceString(replaceStringType));
            }

            string textStyled = Const.ApplyFormatStyle(rawText, formatStyle);
            // Literal backslash-n sequences in the stored text become real line breaks.
            label.text = textStyled.Replace(@"\n", "\n");

        }
    }

    public string Key
    {
        set
        {
            key = value;
            bNeedsRefresh = true;
        }
    }
}
