/*
 * Each frame previews one avatar stat of the selected champion on a slider, scaling it by the
 * selected upgrade's change to that stat and tinting thumb and fill by the sign of that change.
 */
using UnityEngine;

public class UISliderAvatarStat : MonoBehaviour {
    [SerializeField] Const.AvatarStatType avatarStatType;
    UISlider uISlider;
    UISprite thumbSprite;
    UISprite foregroundSprite;

    [SerializeField] Color thumbDefaultColor = Color.white;
    [SerializeField] Color thumbIncreaseColor = Color.white;
    [SerializeField] Color thumbDecreaseColor = Color.white;

    [SerializeField] Color sliderDefaultColor = Color.white;
    [SerializeField] Color sliderIncreaseColor = Color.white;
    [SerializeField] Color sliderDecreaseColor = Color.white;

	// Use this for initialization
	void Awake () {
        uISlider = GetComponent<UISlider>();
        // The thumb's sprite may sit on a child, so the search includes children.
        thumbSprite = uISlider.thumb.gameObject.GetComponentInChildren<UISprite>();
        foregroundSprite = uISlider.foregroundWidget.GetComponent<UISprite>();
	}
	
	// Update is called once per frame
	void Update () {

        float avatarStatValue = GlobalVars.Instance.GetAvatarStat(GlobalVars.Instance.SelectedTBData.champion, avatarStatType);

        // this panel refers to the SelectedUpgradeData
        float upgradeStatAmount = 0f;
        UpgradeData data = GlobalVars.Instance.GetSelectedUpgradeData(false);
        if (data != null) {
            // Only the first upgrade entry for this stat type is used.
            Upgrade upg = data.upgrades.Find(i => i.statType == avatarStatType);
            upgradeStatAmount = upg.amount;
        }

        // A zero amount, including when no upgrade is selected, keeps the default colors.
        if (upgradeStatAmount == 0) {
            // doesn't affect the attribute, show sprites default colors
            thumbSprite.color = thumbDefaultColor;
            foregroundSprite.color = sliderDefaultColor;
        } else if (upgradeStatAmount > 0) {
            // increases
            thumbSprite.color = thumbIncreaseColor;
            foregroundSprite.color = sliderIncreaseColor;
        } else {
            // decreases
            thumbSprite.color = thumbDecreaseColor;
            foregroundSprite.color = sliderDecreaseColor;
        }

        // clamp just for preview
        float previewStatValue = avatarStatValue * (1 + upgradeStatAmount);
        // Example: base 40 with amount 0.25 gives 50; a result outside 0..MaxStatValue is clamped.
        previewStatValue = Mathf.Clamp(previewStatValue, 0, Const.MaxStatValue);

        // Normalizes to the slider's 0..1 range; if MaxStatValue were 100, 50 would give 0.5.
        uISlider.value = previewStatValue / Const.MaxStatValue;
	}
}
