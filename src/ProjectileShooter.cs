/*
 * Spawns a projectile at a bone or at an offset from the shooter, copies the shooter's layer onto
 * it, names it, and links its Destructible to the new root. If the projectile has a Rigidbody, it
 * also sets its velocity. During a game with an opponent, the shot aims at the opponent's
 * ProjectileTargetBone plus targetOffset; otherwise it flies forward. Several shooters on one
 * fighter are told apart by side, which ProjectileShooterListener uses to pick one.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using static Const;

[AddComponentMenu ("Shooter/Projectile Shooter")]
public class ProjectileShooter : MonoBehaviour {

	#region vars

    /// <summary>
    /// Static, so the counter and the name suffix are shared by every shooter.
    /// </summary>
    private static int projectileCount = 0;

    private List<GameObject> projectiles;

    public Object projectilePrefab;
    public float speed = 2.0f;
    public Vector2 targetOffset = new Vector2 (0, 0);

    public GameObject bone;
    public Vector3 startOffset;
    /// <summary>
    /// keepAttached parents the projectile to bone, so it needs bone to be set.
    /// </summary>
    public bool keepAttached;

    public ShooterSide side;

    #endregion

    #region main loop
    
    void Awake () 
    {
        projectiles = new List<GameObject> ();
	}

    public void Shoot()
    {
        //Instantiate projectile
        GameObject gO;
        if (bone != null)
        {
            gO = Instantiate(projectilePrefab, bone.transform.position, bone.transform.rotation) as GameObject;
        }
        else
        {
            // startOffset is in local space; TransformDirection turns it by the shooter's
            // rotation.
            Vector3 spawnPoint = transform.position + transform.TransformDirection(startOffset);

            gO = Instantiate(projectilePrefab, spawnPoint, transform.rotation) as GameObject;
        }
        if (keepAttached)
        {
            gO.transform.parent = bone.transform;
        }

        Transform[] childs = gO.GetComponentsInChildren<Transform>();
        for (int i = 0; i < childs.Length; i++)
        {
            // Every child gets the shooter's layer, so layer-based physics treats the projectile
            // like its shooter.
            childs[i].gameObject.layer = gameObject.layer;
        }

        gO.name = "_tmp_projectile_" + gameObject.name + "_" + projectileCount;
        // Needs a Destructible somewhere in the projectile. Its containerGO becomes the root, so
        // the whole projectile is removed.
        gO.GetComponentInChildren<Destructible>().containerGO = gO;
        ++projectileCount;
        if (gO.GetComponent<Rigidbody>())
        {
            //init velocity
            Vector3 projVel = transform.forward;
            ObscuredBool onGame = GlobalVars.Instance && GlobalVars.Instance.OnGame();
            if (onGame && Game.Instance.GetOpponent(gameObject.GetComponent<Fighter>()))
            {
                Fighter opponent = Game.Instance.GetOpponent(gameObject.GetComponent<Fighter>());
                // Not normalized, so speed grows with distance.
                projVel = opponent.ProjectileTargetBone.position + new Vector3(targetOffset.x, targetOffset.y, 0) - gO.transform.position;
            }
            else
            {
                // Without a game or an opponent, the speed comes out as 5 × speed: with speed 2,
                // that is 10 units per second.
                projVel = transform.forward * 5;
            }

            // For example, a target 4 units away with speed 2 gives 8 units per second.
            gO.GetComponent<Rigidbody>().velocity = projVel * speed;
        }

        projectiles.Add (gO);
    }


	#endregion
}
