/*
 * Maps three shoot callbacks to the ProjectileShooter on the same fighter whose side matches, and
 * fires that shooter. The lookup runs on every call and returns the first match.
 */
using UnityEngine;
using static Const;

[AddComponentMenu("Shooter/Projectile Shooter Listener")]
public class ProjectileShooterListener : MonoBehaviour
{
    #region vars

    private Fighter fighter;

    #endregion

    #region main loop

    void Awake()
    {
        fighter = GetComponent<Fighter>();
    }

    public void OnShootLeft()
    {
        GetShooter(ShooterSide.Left).Shoot();
    }
    public void OnShootRight()
    {
        GetShooter(ShooterSide.Right).Shoot();
    }
    public void OnShootCenter()
    {
        GetShooter(ShooterSide.Center).Shoot();
    }

    private ProjectileShooter GetShooter(ShooterSide side)
    {
        // Searches the GameObject of the Fighter found in Awake, so a Fighter must be on this
        // object.
        ProjectileShooter[] shooters = fighter.GetComponents<ProjectileShooter>();
        for (int i = 0; i < shooters.Length; i++)
        {
            if (shooters[i].side == side)
            {
                return shooters[i];
            }
        }
        // Returned when no shooter on the fighter has that side.
        return null;
    }
    #endregion
}
