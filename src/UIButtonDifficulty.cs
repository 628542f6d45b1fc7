/*
 * Carries an Inspector-set difficulty, exposed read-only, and an assignable sound clip.
 */
using UnityEngine;

public class UIButtonDifficulty : MonoBehaviour
{
    [SerializeField]
    Const.Difficulty difficulty;

    public AudioClip changeSfx;

    public Const.Difficulty Difficulty
    {
        get
        {
            return difficulty;
        }
    }
}
