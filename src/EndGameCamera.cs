/*
 * A component whose enable and disable callbacks are empty, so it adds no behavior.
 */
using UnityEngine;

public class EndGameCamera : MonoBehaviour
{
    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }
}
