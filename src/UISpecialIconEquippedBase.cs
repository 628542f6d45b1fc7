/*
 * Shows a tinted slot background for one special type when the selected champion has that special
 * equipped, then makes its child UISpecialIconEquippedSpecific refresh too. It refreshes on enable
 * and whenever SpecialAttackListener.OnChanged calls it.
 */
using UnityEngine;

public class UISpecialIconEquippedBase : MonoBehaviour {


    UITexture _texture;
    public UITexture Texture {
        get { return _texture;}
    }

    [SerializeField]
    Const.SpecialType specialType;
    public Const.SpecialType SpecialType {
        get { return specialType; }
    }

    UISpecialIconEquippedSpecific _specific;

    void Awake() {
        _texture = GetComponent<UITexture>();
        _specific = GetComponentInChildren<UISpecialIconEquippedSpecific>();
    }

    void OnEnable() {
        Refresh();
    }

    public void OnChanged(){
        Refresh();
    }

    void Refresh() {
        // Until both the texture and GlobalVars exist, everything is skipped, including the child
        // refresh.
        if (_texture && GlobalVars.Instance) {
            bool show = GlobalVars.Instance.GetEquippedSpecials(GlobalVars.Instance.GetPlayerChampion(), specialType);

            if (show && SpecialAttackFiller.Instance) {
                // The tint comes from the filler's colour for the selected champion.
                _texture.color = SpecialAttackFiller.Instance.GetIconColor(GlobalVars.Instance.GetPlayerChampion());
                _texture.enabled = true;
            }
            else {
                _texture.enabled = false;
            }

            _specific.OnChanged();
        }
        
    }
}
