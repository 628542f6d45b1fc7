/*
 * Removes its container object either after ttl seconds or on its first trigger contact. When a
 * prefab is set and the Game instance exists and is active in the hierarchy, it first spawns an
 * explosion at its own position. It destroys containerGO rather than its own object, so whoever
 * spawns it must set that field; ProjectileShooter does.
 */
using UnityEngine;

public class Destructible : MonoBehaviour
{
    #region vars

    public Object explosionPrefab;

    private float timer;

    #endregion
    #region inspector var

    public GameObject containerGO;
    public float ttl = 1;
    public bool destroyOnImpact = true;

    #endregion

    #region main loop

    void Update()
    {
        timer += Time.deltaTime;
        // The timer is never reset. If containerGO is not this object, the explosion repeats every
        // frame after ttl.
        if (timer >= ttl)
        {
            CreateExplosion();
            Destroy(containerGO);
        }
    }


    public void OnTriggerEnter(Collider other)
    {
        CreateExplosion();
        // With destroyOnImpact off, each trigger entry spawns another explosion while the object
        // lives on.
        if (destroyOnImpact)
        {
            Destroy(containerGO);
        }
    }

    private void CreateExplosion()
    {
        if (Game.Instance && Game.Instance.gameObject.activeInHierarchy && explosionPrefab)
        {
            Instantiate(explosionPrefab, transform.position, Quaternion.identity);
        }
    }
    #endregion
}
