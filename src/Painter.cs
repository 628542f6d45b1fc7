/*
 * Applies the skin chosen on a UI button to the stage's current fighter and logs an analytics
 * event when a skin name comes back. It does nothing until ReskinContainer reports it is
 * initialized, or when there is no switcher, fighter or MaterialChanger.
 */
using UnityEngine;

public class Painter : MonoBehaviour {

    static Painter _instance;

    public static Painter Instance { get { return _instance; } }

    void Awake() {
        _instance = this;
    }

    public void OnPaint(GameObject caller, bool equip) {

        if (!ReskinContainer.Instance.Initialized) {
            return;
        }

        Fighter fighter = null;

        if (AvatarSwitcherStage.Instance) {
            fighter = AvatarSwitcherStage.Instance.Player;
            if (fighter && fighter.GetComponent<MaterialChanger>()) {

                string reskinEquippedName = string.Empty;

                // apply reskin to 3d
                UITexture icon = caller.GetComponentInChildren<UITexture>();
                if (icon) {
                    // The skin id is read from the last two characters of the caller's name, as
                    // ReskinIcons names its buttons: "button07" gives 7; int.Parse throws if those
                    // characters are not digits.
                    int reskinId = int.Parse(caller.name.Substring(caller.name.Length - 2, 2));
                    reskinEquippedName = fighter.GetComponent<MaterialChanger>().ApplyMaterialByReskinIcon(icon.mainTexture, reskinId, equip);
                }

                // Flurry Tracking of Reskin Equipped !
                if (reskinEquippedName != string.Empty) {

                    // Only reached when ApplyMaterialByReskinIcon returned a non-empty name; the
                    // champion name is the key and the skin name the value.
                    string eventName = "STAGE-OnPaint";
                    System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();
                    parameters.Add(fighter.champion.ToString(), reskinEquippedName);
                    parameters.Add("ReachedRoundId", GlobalVars.Instance.ReachedRoundId.ToString());
                    FlurryAnalytics.Instance().LogEvent(eventName, parameters, false);
                }

            }
        }
           
    }

}
