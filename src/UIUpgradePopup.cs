/*
 * Passes OnChanged to the first UILabelUpgradeDesc in its children so the description rebuilds;
 * without one, the call does nothing.
 */
using UnityEngine;
using System.Linq;

public class UIUpgradePopup : MonoBehaviour {
    UILabelUpgradeDesc _UILabelUpgradeDesc;

	void Awake() {
        _UILabelUpgradeDesc = GetComponentInChildren<UILabelUpgradeDesc>();
    }

    // Sent from collider buttons
    public void OnChanged() {
        Refresh();
    }

    void Refresh() {
        if (_UILabelUpgradeDesc != null) {
            _UILabelUpgradeDesc.OnChanged();
        }
    }
}
