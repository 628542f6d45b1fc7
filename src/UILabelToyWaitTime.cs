/*
 * Component with no fields or methods; it adds no behaviour of its own.
 */
using UnityEngine;

public class UILabelToyWaitTime : MonoBehaviour {
}
