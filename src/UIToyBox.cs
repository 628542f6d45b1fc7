/*
 * Each frame styles one toy box entry from its champion's data: tier-locked, tinted green while
 * awaiting delivery, or unlocked with the lock shown and a grey tint until purchased.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIToyBox : MonoBehaviour {
    public Const.Champion champion;
    UIToyLock toyLock;
    UIWidget toyBoxWidget;
    public float lockedGreyFactor = 0.7f;

	// Use this for initialization
	void Awake () {
        // The UIToyLock child is toggled to show or hide the lock.
        toyLock = GetComponentInChildren<UIToyLock>();
        toyBoxWidget = GetComponent<UIWidget>();
	}
	
	// Update is called once per frame
	void Update () {
        ToyBoxData tbData = GlobalVars.Instance.GetTBDataByChampion(champion);
        // The tier check comes first, so a tier-locked box is never tinted for delivery.
        if (Const.Tier < tbData.tierToUnlock) {
            OnLock();
        } else if (GlobalVars.Instance.IsTBWaitingForDelivery(tbData)) {
            toyBoxWidget.color = new Color(0.3f, 1f, 0.3f);
        } else {
            OnUnlock(tbData);
        }
	}

    void OnLock() {
    }

    void OnUnlock(ToyBoxData tbData) {
        if (GlobalVars.Instance.GetTBIsPurchased(tbData.champion)) {
            // purchased, show the toy
            toyLock.gameObject.SetActive(false);
            toyBoxWidget.color = Color.white;
        }
        else {
            // NOT purchased, show the unlock
            toyLock.gameObject.SetActive(true);
            // Greys RGB by lockedGreyFactor while keeping full alpha.
            toyBoxWidget.color = new Color(lockedGreyFactor, lockedGreyFactor, lockedGreyFactor, 1f);
        }
    }

}
