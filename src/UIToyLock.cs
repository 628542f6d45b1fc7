/*
 * Marker component; UIToyBox finds it in its children and toggles its GameObject.
 */
using UnityEngine;

public class UIToyLock : MonoBehaviour {
}
