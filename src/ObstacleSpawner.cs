/*
 * Spawns obstacle prefabs ahead of the runner player while MGRunner reports that it is playing, at
 * random intervals within obstacleWaitRange. Every spawned object is kept in a list so
 * DestroyAllObstacles can remove them on reset. Spawning begins only after initialWait seconds of
 * this component's timer. ResetVars zeroes the timer and the countdown, so the next run waits
 * again and then spawns at once. The static instance is found by lookup or set in Awake.
 */
using UnityEngine;

[RequireComponent (typeof (Shifter))]
public class ObstacleSpawner : MonoBehaviour
{
    #region vars
    
    public Object obstaclePrefab;
    /// <summary>
    /// x is the shortest and y the longest wait, in seconds, between spawns.
    /// </summary>
    public Vector2 obstacleWaitRange = new Vector2(2, 4);
    public float initialWait = 1;
    /// <summary>
    /// How far along +x from the player each obstacle appears.
    /// </summary>
    public float spawnDistance = 10;

    private System.Collections.Generic.List<GameObject> obstacleList = new System.Collections.Generic.List<GameObject>();

    private float timer = 0;

    //singleton
    private static ObstacleSpawner _instance;

    private float nextSpawnWaitTime;

    #endregion

    #region properties

    //properties
    public System.Collections.Generic.List<GameObject> ObstacleList
    {
        get { return obstacleList; }
    }

    //singleton property
    public static ObstacleSpawner Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ObstacleSpawner)) as ObstacleSpawner;
            }

            return _instance;
        }
    }

    #endregion

    #region main loop

    void Awake()
    {
        _instance = this;
    }

    public void ResetVars()
    {
        timer = 0;
        // With the countdown at zero, the first spawn comes on the first playing frame after
        // initialWait.
        nextSpawnWaitTime = 0;
    }

    public void DestroyAllObstacles()
    {
        for (int i = 0; i < obstacleList.Count; i++)
        {
            // DestroyImmediate removes the objects now rather than at the end of the frame, before
            // the list is emptied.
            DestroyImmediate(obstacleList[i]);
        }
        obstacleList.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // After initialWait the timer keeps growing; only ResetVars brings it back to zero.
        if (timer < initialWait) return;

        UpdateSpawn();
    }


    private void UpdateSpawn()
    {
        if (MGRunner.Instance.IsPlaying)
        {
            // The countdown pauses whenever the game is not playing.
            nextSpawnWaitTime -= Time.deltaTime;
            if (nextSpawnWaitTime <= 0)
            {
                Vector3 spawnPoint = MGRunner.Instance.Player.transform.position + new Vector3(spawnDistance, 0, 0);
                GameObject newObstacle = Instantiate(obstaclePrefab, spawnPoint, Quaternion.identity) as GameObject;

                obstacleList.Add(newObstacle);

                // With the default range (2, 4), the next spawn follows in 2 to 4 seconds of
                // scaled time.
                nextSpawnWaitTime = Random.Range(obstacleWaitRange.x, obstacleWaitRange.y);
            }
        }
    }

    #endregion
}
