/*
 * Lists the two bar sizes, with Invalid as the default zero value.
 */
using UnityEngine;

public enum BarType { Invalid, Small, Big }
