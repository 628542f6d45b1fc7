/*
 * Places UI elements over bones of this avatar: GetHelperPos finds the HelperInfo for an upgrade
 * part and maps its offset bone position from the stage camera's viewport into UI camera world
 * space.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AvatarUpgrade : MonoBehaviour {
    public List<HelperInfo> helperInfos;

    void Awake() {

    }

    // Update is called once per frame
    void Update() {

    }

    public Vector3 GetHelperPos(Const.UpgradePart upgradePart) {
        HelperInfo helperInfo = helperInfos.Find(i => i.upgradePart == upgradePart);

        // convert bone from world to UI camera space
        Vector3 bonePos = helperInfo.bone.position;
        Vector3 boneViewportPos = UpgradeController.Instance.StageCamera.WorldToViewportPoint(bonePos + helperInfo.boneOffset);
        Vector3 boneWorldPos = UpgradeController.Instance.UICamera.ViewportToWorldPoint(boneViewportPos);
        // z is zeroed to flatten the point onto the UI plane.
        boneWorldPos = new Vector3(boneWorldPos.x, boneWorldPos.y, 0f);
        return boneWorldPos;
    }
}
