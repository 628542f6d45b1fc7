/*
 * Caches this object's UILabel in Awake and exposes it through Label.
 */
using UnityEngine;

public class UISpecialDesc : MonoBehaviour {
    UILabel _label;
    public UILabel Label {
        get { return _label;}
    }
    void Awake() {
        _label = GetComponent<UILabel>();
    }
}
