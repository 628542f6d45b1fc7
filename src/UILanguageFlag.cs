/*
 * Shows the flag for the language LocalizationMgr reports as loaded, and redraws it after each
 * language change. Each release of a press moves to the next language in a fixed ring: EN, FR, IT,
 * DE, ES, PT, JA, ZH-CHS, KO, RU and back to EN. Refresh maps each of these ten codes to its
 * serialized texture; any other code logs an error and leaves the texture as it was.
 */
using UnityEngine;

public class UILanguageFlag : MonoBehaviour
{
    #region Members
    
    /// <summary>
    /// First UITexture on this object or its children, found in Awake; Refresh writes the flag into
    /// it.
    /// </summary>
    private UITexture _texture;
    
    /// <summary>
    /// One texture per supported code; adding a language needs a field here, a case in Refresh and
    /// a place in the ring in OnPress.
    /// </summary>
    [SerializeField] private Texture iconEnglish;
    [SerializeField] private Texture iconFrench;
    [SerializeField] private Texture iconItalian;
    [SerializeField] private Texture iconGerman;
    [SerializeField] private Texture iconSpanish;
    [SerializeField]private Texture iconPortuguese;
    [SerializeField]private Texture iconJapanese;
    [SerializeField]private Texture iconChinese;
    [SerializeField]private Texture iconKorean;
    [SerializeField]private Texture iconRussian;

    private string _currentLanguage = string.Empty;
    
    #endregion

    #region Methods

    private void Awake()
    {
        // Refresh reads LocalizationMgr.Instance at this point, so the manager has to exist before
        // this Awake runs.
        _texture = GetComponentInChildren<UITexture>();
        Refresh();
    }
    
    private void Refresh()
    {
        switch (LocalizationMgr.Instance.LoadedLanguage)
        {
            case "EN":
                _texture.mainTexture = iconEnglish;
                break;
            
            case "FR":
                _texture.mainTexture = iconFrench;
                break;
            
            case "IT":
                _texture.mainTexture = iconItalian;
                break;
            
            case "DE":
                _texture.mainTexture = iconGerman;
                break;
            
            case "ES":
                _texture.mainTexture = iconSpanish;
                break;
            
            case "PT":
                _texture.mainTexture = iconPortuguese;
                break;
            
            case "JA":
                _texture.mainTexture = iconJapanese;
                break;
            
            case "ZH-CHS":
                _texture.mainTexture = iconChinese;
                break;
            
            case "KO":
                _texture.mainTexture = iconKorean;
                break;
            
            case "RU":
                _texture.mainTexture = iconRussian;
                break;
            
            default:
                Debug.LogError("language not implemented " + LocalizationMgr.Instance.LoadedLanguage);
                break;
        }
    }
    

    /// <summary>
    /// Acts only on release (isDown false), so one tap advances exactly one step.
    /// </summary>
    public void OnPress(bool isDown)
    {
        if (!isDown)
        {
            // An unknown loaded code only logs, and the language stays as it is.
            switch (LocalizationMgr.Instance.LoadedLanguage)
            {
                case "EN":
                    LocalizationMgr.Instance.ChangeLanguage("FR");
                    break;
                case "FR":
                    LocalizationMgr.Instance.ChangeLanguage("IT");
                    break;
                case "IT":
                    LocalizationMgr.Instance.ChangeLanguage("DE");
                    break;
                case "DE":
                    LocalizationMgr.Instance.ChangeLanguage("ES");
                    break;
                case "ES":
                    LocalizationMgr.Instance.ChangeLanguage("PT");
                    break;
                case "PT":
                    LocalizationMgr.Instance.ChangeLanguage("JA");
                    break;
                case "JA":
                    LocalizationMgr.Instance.ChangeLanguage("ZH-CHS");
                    break;
                case "ZH-CHS":
                    LocalizationMgr.Instance.ChangeLanguage("KO");
                    break;
                case "KO":
                    LocalizationMgr.Instance.ChangeLanguage("RU");
                    break;
                case "RU":
                    LocalizationMgr.Instance.ChangeLanguage("EN");
                    break;
                default:
                    Debug.LogError("language not implemented " + LocalizationMgr.Instance.LoadedLanguage);
                    break;
                
            }
            // Reads LoadedLanguage again, so the flag shows whatever code the manager reports
            // after the change.
            Refresh();
        }
        
        
    }

    #endregion
}
