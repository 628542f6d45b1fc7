/*
 * Empty component with no behaviour, usable only as a marker.
 */
using UnityEngine;

public class UISpecialButtonBuy : MonoBehaviour {
}
