/*
 * Component with empty Awake and Start, adding no behavior of its own.
 */
using UnityEngine;

public class SplineDraw : MonoBehaviour
{
    void Awake()
    {

    }

    void Start()
    {

    }
}
