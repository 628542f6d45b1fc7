/*
 * Moves this object along x by MGRunner's Speed on each physics step while the game is playing.
 * Time.deltaTime inside FixedUpdate returns the fixed step.
 */
using UnityEngine;

public class Shifter : MonoBehaviour
{
    #region main loop

    void FixedUpdate()
    {
        if (MGRunner.Instance.IsPlaying)
        {
            transform.Translate(new Vector3(MGRunner.Instance.Speed * Time.deltaTime, 0, 0));
        }
    }
    #endregion
}
