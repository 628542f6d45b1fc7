/*
 * Each frame writes Const.UPDeliveryDiamondsPrice as text into this object's UILabel.
 */
using UnityEngine;

public class UILabelDeliveryCost : MonoBehaviour {
    UILabel label;

	void Awake() {
        label = GetComponent<UILabel>();
    }

	void Update() {
        label.text = Const.UPDeliveryDiamondsPrice.ToString();
	}
}
