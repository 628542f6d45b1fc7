/*
 * An empty marker component. Section finds it among its children to get the point where the next
 * section is placed.
 */
using UnityEngine;

public class Pivot : MonoBehaviour{}
