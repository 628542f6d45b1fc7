/*
 * On trigger contact, the result depends on whether the runner player is attacking. If it is, the
 * hit counts: time speeds up, the camera shakes, the score rises, the wall breaks, the music gains
 * a layer and a combo effect plays. If not, the wall wobbles, the music switches to game over and
 * the player dies. The wall is searched under the parent of the other collider.
 */
using UnityEngine;

public class RunnerCollider : MonoBehaviour 
{
	void OnTriggerEnter(Collider other)
	{
        if (MGRunner.Instance.Player.Attacking)
        {
            // Time speeds up by a factor on each hit. With a multiplier m, n hits give m to the
            // power n, capped at RunnerMaxTimeScale.
            Time.timeScale *= Const.RunnerFasterMultiplier;
            if (Time.timeScale > Const.RunnerMaxTimeScale)
            {
                Time.timeScale = Const.RunnerMaxTimeScale;
            }

            MGRunner.Instance.CameraShake();

            MGRunner.Instance.RunnerScore++;
            // Requires the other collider to have a parent object.
            Wall wall = other.gameObject.transform.parent.GetComponentInChildren<Wall>();
            if (wall)
            {
                wall.Break();
            }
            MusicRunner.Instance.IncrementStage();
            FxEmitter.Instance.PlaySfx(transform.position, Const.AttackType.Combo);
        }
        else
        {
            Wall wall = other.gameObject.transform.parent.GetComponentInChildren<Wall>();
            if (wall)
            {
                wall.Swiggle();
            }
            MusicRunner.Instance.OnGameOver();
            MGRunner.Instance.Player.Death();
        }
	}
}
