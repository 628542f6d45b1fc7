/*
 * Shows the icon texture of one special type when the selected champion has it equipped and hides
 * it otherwise. It refreshes on enable and whenever its parent slot calls OnChanged.
 */
using UnityEngine;

public class UISpecialIconEquippedSpecific : MonoBehaviour {


    UITexture _texture;
    public UITexture Texture {
        get { return _texture;}
    }

    [SerializeField]
    Const.SpecialType specialType;
    public Const.SpecialType SpecialType {
        get { return specialType; }
    }

    void Awake() {
        _texture = GetComponent<UITexture>();
    }

    void OnEnable() {
        Refresh();
    }

    public void OnChanged(){
        Refresh();
    }

    void Refresh() {
        if (_texture && GlobalVars.Instance) {
            bool show = GlobalVars.Instance.GetEquippedSpecials(GlobalVars.Instance.GetPlayerChampion(), specialType);

            if (show && SpecialAttackFiller.Instance) {
                _texture.mainTexture = SpecialAttackFiller.Instance.GetEquippedIconTexture(specialType);
                // Resizes the widget to the pixel size of the texture just assigned.
                _texture.MakePixelPerfect();
                _texture.enabled = true;
            }
            else {
                _texture.enabled = false;
            }
        }
    }
}
