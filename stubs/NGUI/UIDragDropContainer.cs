// Stand-in for NGUI's UIDragDropContainer: marks a surface dragged items may be dropped into.
using UnityEngine;

public class UIDragDropContainer : MonoBehaviour
{
}
