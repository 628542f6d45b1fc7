using UnityEngine;

/// <summary>
/// Shows the selected upgrade picture, scaled down to fit a 190 by 174 box.
/// </summary>
public class UITextureUpgradePart : MonoBehaviour {
    UITexture texture;
    int maxHeight = 174;
    int maxWidth  = 190;

    void Awake() {
        texture = GetComponent<UITexture>();
    }

    void Update() {
        // this view refers to the SelectedUpgradeData
        UpgradeData data = GlobalVars.Instance.GetSelectedUpgradeData(false);
        if (data != null) {
            UpdateTexture(data);
        } else {
            // if the upgrade wait for delivery, show its previous level upgrade texture! : )
            data = GlobalVars.Instance.GetSelectedUpgradeData(true);
            if (data != null) {
                UpdateTexture(data);
            } else {
                Debug.LogWarning("could not found previous level upgrade");
            }
        }
    }

    void UpdateTexture(UpgradeData uData) {
        texture.mainTexture = uData.texture;
        // Native size first, so width and height below are the texture's own pixel size.
        texture.MakePixelPerfect();
        // must be here to avoid the UITexture warning
        float factor = 1f;
        if (texture.width > maxWidth) {
            factor = (float)maxWidth / (float)texture.width;
        }

        if (texture.height > maxHeight) {
            // The smaller factor keeps both sides inside the box, e.g. 380x174 gives 0.5.
            factor = Mathf.Min(factor, (float)maxHeight / (float)texture.height);
        }
        // Only shrinks, never enlarges; the data's own scale is applied on top.
        transform.localScale = uData.textureScale * factor;
    }
}
