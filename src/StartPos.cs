/*
 * Empty marker whose transforms Level reads as start positions.
 */
using UnityEngine;

[ExecuteInEditMode]
public class StartPos : MonoBehaviour 
{
}
