/*
 * Exposes this object's UILabel so UpgradeButton can write the level number.
 */
using UnityEngine;

public class UILabelUpgradeLevelNumber : MonoBehaviour {

    public UILabel Label {
        get { return label; }
    }

    UILabel label;

    void Awake() {
        label = GetComponent<UILabel>();
    }
}
