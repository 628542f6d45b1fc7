/*
 * Toggles one setting chosen by _type: Music, SoundFx or Notifications. Update waits until
 * GlobalVars has loaded player prefs, copies the stored value into _isOn once and shows it. Each
 * release of a press flips _isOn, and Refresh then swaps the on/off objects and writes the value
 * back to GlobalVars.
 */
using System;
using UnityEngine;

public class UISettingsButton : MonoBehaviour
{
    #region Members
    
    [SerializeField] private GameObject _onGO;
    [SerializeField] private GameObject _offGO;
    [SerializeField] private Const.SettingsType _type;

    /// <summary>
    /// Makes the prefs read happen only once; after that, Update returns immediately.
    /// </summary>
    private bool _initialized;
    /// <summary>
    /// Starts true. No Refresh runs until prefs load, so the on/off objects keep their scene state
    /// until then.
    /// </summary>
    private bool _isOn = true;
    
    #endregion
    #region Properties
    public Const.SettingsType Type
    {
        get { return this._type;}
        
    }
    public bool IsOn
    {
        get { return _isOn;}
        
    }
    
    #endregion
    private void Update()
    {
        if (_initialized)
        {
            return;
        }
        if (!GlobalVars.Instance.LoadedPlayerPrefs)
        {
            return;
        }
        _initialized = true;

        switch (_type)
        {
            case Const.SettingsType.Music:
                _isOn = GlobalVars.Instance.SettingsMusic;
                break;
            
            case Const.SettingsType.SoundFx:
                _isOn = GlobalVars.Instance.SettingsSoundFx;
                break;
            
            case Const.SettingsType.Notifications:
                _isOn = GlobalVars.Instance.SettingsNotifications;
                break;
            
            default:
                Debug.LogError("NOT IMPLEMENTED settings button type " + _type);
                break;
        }
        // Also writes the value just read back to GlobalVars, unchanged.
        Refresh();        
    }
    
    #region Methods
    
    public void OnPress(bool isDown)
    {
        if (!isDown)
        {
            // A press before prefs load flips the default, and the later load overwrites it.
            _isOn = !_isOn;
            Refresh();
        }
        
    }

    private void Refresh()
    {
        // The objects switch before the value is stored, so an unknown type still updates the view
        // and only logs.
        _onGO.SetActive(_isOn);
        _offGO.SetActive(!_isOn);
        
        switch (_type)
        {
            case Const.SettingsType.Music:
                GlobalVars.Instance.SettingsMusic = _isOn;
                break;
            
            case Const.SettingsType.SoundFx:
                GlobalVars.Instance.SettingsSoundFx = _isOn;
                break;
            
            case Const.SettingsType.Notifications:
                GlobalVars.Instance.SettingsNotifications = _isOn;
                break;
            
            default:
                Debug.LogError("NOT IMPLEMENTED settings button type " + _type);
                break;
        }
    }

    #endregion
}
