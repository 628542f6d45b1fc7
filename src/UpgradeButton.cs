/*
 * Each frame pins one upgrade part's button over the active avatar's matching helper bone and
 * colors its level pips: equipped up to the current level, pulsing toward the delivery color for a
 * level awaiting delivery, and unequipped otherwise. The per-part UpgradeData list is cached on
 * enable for the champion selected at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeButton : MonoBehaviour {
    public Const.UpgradePart upgradePart;
    public string normalSpriteName;
    public string pressedSpriteName;
    public UISprite[] lvlSprite;
    UILabelUpgradeLevelNumber labelLvlNumber;

    /// <summary>
    /// Pulse phase in 0..1, moved by UpdateDeliveryColorTimer.
    /// </summary>
    float deliveryColorTimer = 0;
    public Color unequippedColor = Color.black;
    public Color equippedColor = Color.white;
    public Color deliveryColor = Color.yellow;
    bool deliveryColorDir = true;
    float deliveryColorSpeed = 2.5f;
    public float popupOffset = 0f;

    List<UpgradeData> uDataCachedList = new List<UpgradeData>();

	// Use this for initialization
	void Awake() {
        labelLvlNumber = GetComponentInChildren<UILabelUpgradeLevelNumber>();
    }

    void Update() {
        AvatarUpgrade avatarUpgrade = AvatarSwitcherStage.Instance.Player.GetComponent<AvatarUpgrade>();
        // Follows the bone through GetHelperPos, which returns a UI-camera world point with z set
        // to 0.
        transform.position = avatarUpgrade.GetHelperPos(upgradePart);

        UpdateLvlSprites();
    }

    void OnEnable() {
        uDataCachedList = GlobalVars.Instance.UpgradesList.FindAll(x => x.champion == UpgradeController.Instance.SelectedChampion &&
                                                                    x.upgradePart == upgradePart);
    }

    void UpdateLvlSprites () {
        Const.Champion champion = UpgradeController.Instance.SelectedChampion;
        int lvl = GlobalVars.Instance.GetUpgradePartLvl(champion, upgradePart);

        labelLvlNumber.Label.text = lvl.ToString();

        // Pip i stands for level i+1: at level 2 with 4 pips, pips 0 and 1 are equipped and pips 2
        // and 3 look up levels 3 and 4.
        for (int i = 0; i < lvlSprite.Length; i++) {
            if (i >= lvl) {
                // get the upgradeData from the cached list
                UpgradeData getUData = uDataCachedList.Find(x => x.levelId == (i+1));
                if (getUData != null && GlobalVars.Instance.IsUpgradePartWaitingForDelivery(getUData)) {
                    // wait for delivery...
                    UpdateDeliveryColorTimer();
                    lvlSprite[i].color = Color.Lerp(unequippedColor, deliveryColor, deliveryColorTimer);
                } else {
                    lvlSprite[i].color = unequippedColor;
                }
            } else {
                lvlSprite[i].color = equippedColor;
            }
        }
    }

    /// <summary>
    /// Ping-pongs the timer between 0 and 1 at 2.5 per second, a full sweep every 0.4 seconds.
    /// </summary>
    void UpdateDeliveryColorTimer() {
        if (deliveryColorDir) {
            deliveryColorTimer += Time.deltaTime * deliveryColorSpeed;
            if (deliveryColorTimer > 1f) {
                deliveryColorTimer = 1f;
                deliveryColorDir = false;
            }
        } else {
            deliveryColorTimer -= Time.deltaTime * deliveryColorSpeed;
            if (deliveryColorTimer < 0f) {
                deliveryColorTimer = 0f;
                deliveryColorDir = true;
            }
        }
    }
}
