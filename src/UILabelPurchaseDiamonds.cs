/*
 * On wake, replaces the attached label's text with a fixed deprecation notice.
 */
using UnityEngine;

public class UILabelPurchaseDiamonds : MonoBehaviour {
    UILabel label;
    void Awake()
    {
        label = gameObject.GetComponent<UILabel>();
        label.text = "DEPRECATED!";
    }
}
