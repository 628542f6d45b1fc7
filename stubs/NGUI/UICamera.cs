// Stand-in for NGUI's UICamera: the event camera's shared touch state, set by the host's input.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;
	public static GameObject fallThrough;

	public LayerMask eventReceiverMask = -1;
}
