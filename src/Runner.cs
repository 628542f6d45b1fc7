/*
 * Drives the runner character's Animator through bool parameters and reports its state by
 * comparing layer-0 state hashes taken from RunnerHashIDs. Attack and Run set their bools.
 * LateUpdate clears Run every frame, and clears Attack once a frame has passed since the last
 * Attack call, so Run must be called each frame to stay on. The Attacking flag is changed only by
 * OnStartAttack and OnEndAttack. ResetVars also clears the obstacle spawner and moves the runner
 * back to the origin.
 */
using UnityEngine;

[RequireComponent (typeof (RunnerHashIDs))]
public class Runner : MonoBehaviour 
{
    #region vars

    private Animator animator;
    private RunnerHashIDs hash;
    public Const.Champion champion; 
    public Const.ToyFamily toyFamily;

    private bool attacking;
    private float lastAttackTime;

    #endregion

    #region properties

    public bool Attacking
    {
        get {return attacking;}
    }

    #endregion

    #region main loop

    void Awake()
    {
        animator = GetComponent<Animator>();
        hash = GetComponent<RunnerHashIDs>();
    }

    public void ResetVars()
    {
        // Resetting the runner also wipes every spawned obstacle and the spawn timers.
        ObstacleSpawner.Instance.DestroyAllObstacles();
        ObstacleSpawner.Instance.ResetVars(); 

        transform.position = Vector3.zero;
        GetComponent<AudioSource>().clip = null;
        // Play jumps straight to idle, and clearing the bools keeps transitions from leaving it.
        animator.Play(hash.idleState);
        animator.SetBool(hash.deathBool, false);
        animator.SetBool(hash.attackBool, false);
        animator.SetBool(hash.runBool, false);
    	attacking = false;
    }

    void OnStartAttack()
    {
    	attacking = true;
    }
    
    void OnEndAttack()
    {
    	attacking = false;
    }

    public void Attack()
    {
        lastAttackTime = Time.time;
        animator.SetBool(hash.attackBool, true);
    }

    public void Run()
    {
        animator.SetBool(hash.runBool, true);
    }

    public void Death()
    {
        animator.SetBool(hash.deathBool, true);
    }

    void LateUpdate()
    {
        // Time.time does not change within a frame, so the attack bool survives the frame of the
        // Attack call and clears on the next one.
        if (lastAttackTime < Time.time)
        {
            animator.SetBool(hash.attackBool, false);
        }
        // Cleared every frame, so running lasts only while Run keeps being called.
        animator.SetBool(hash.runBool, false);
    }

    public bool IsIdle()
    {
        return IsPlayingAnimation(hash.idleState);
    }

    public bool IsDead()
    {
        return IsPlayingAnimation(hash.deathState);
    }

    public bool IsRunning()
    {
        return IsPlayingAnimation(hash.runState);
    }

    private bool IsPlayingAnimation(int state)
    {
        // nameHash is the full-path hash, which is why RunnerHashIDs hashes "Base Layer." names.
        if (animator.GetCurrentAnimatorStateInfo (0).nameHash == state)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion
}
