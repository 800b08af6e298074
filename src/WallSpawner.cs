/*
 * Base timer for wall spawners: Update calls SpawnWalls once the start delay has passed and the
 * next spawn time is reached, then schedules the next one spawnWait minus difficultyAdjustment
 * later. Subclasses choose the spawn point from the four edge points, lastR and the closedSpawners
 * flags refreshed just before each spawn.
 */
using UnityEngine;

public abstract class WallSpawner {

    [HideInInspector]
    public Vector3 topPosition;
    [HideInInspector]
    public Vector3 bottomPosition;
    [HideInInspector]
    public Vector3 leftPosition;
    [HideInInspector]
    public Vector3 rightPosition;

    public float startWait;
    protected float spawnWait;

    /// <summary>
    /// Starts at 0, so the first spawn comes as soon as startWait has passed.
    /// </summary>
    float nextSpawnTime;

    [HideInInspector]
    public string type;

    protected float difficultyAdjustment;

    [HideInInspector]
    public int r; //picks random spawn points on screen below

    [HideInInspector]
    public int lastR = -1;

    /// <summary>
    /// Index 0 top, 1 bottom, 2 left, 3 right, matching the codes subclasses pick.
    /// </summary>
    public bool[] closedSpawners = new bool[4];

    public WallSpawner(float _startWait, float _spawnWait, string _type) {

        startWait = _startWait;
        spawnWait = _spawnWait;
        type = _type;

        topPosition = new Vector3(0, 12.5f, 0);
        bottomPosition = new Vector3(0, -13f, 0);
        leftPosition = new Vector3(-ResizeToScreen.width - 3.7f, 0, 0);
        rightPosition = new Vector3(ResizeToScreen.width + 3.7f, 0, 0);

        // Runs before a subclass constructor body, so a subclass that sets difficultyAdjustment
        // there overrides this value.
        Start();
    }

    void Start() {

        // Makes the delay absolute: created at 10 s with startWait 3, spawning begins after 13 s.
        startWait += Time.time;

        if (SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL == 5) {
            difficultyAdjustment = (spawnWait / 2f);
        }

    }

    public virtual void Update() {

        if (Time.time > startWait && Time.time > nextSpawnTime) {
            DetermineClosestEdges();
            SpawnWalls();
            // With spawnWait 2 and soul 5 the adjustment is 1, so spawns come every second.
            nextSpawnTime = Time.time + (spawnWait - difficultyAdjustment);
        }

    }

    public virtual void SpawnWalls() {

    }

    public void SetSpawnWait() {
        // Uses the unadjusted spawnWait.
        nextSpawnTime = Time.time + spawnWait;
    }

    public void DetermineClosestEdges() {

        Vector3 player = GameObject.FindGameObjectWithTag("Player").transform.position;

        // Top and bottom close within 12 units of the player, the sides within 10.
        if (Vector3.Distance(player, topPosition) < 12.0f) {
            closedSpawners[0] = true;
        } else {
            closedSpawners[0] = false;
        }

        if (Vector3.Distance(player, bottomPosition) < 12.0f) {
            closedSpawners[1] = true;
        } else {
            closedSpawners[1] = false;
        }

        if (Vector3.Distance(player, leftPosition) < 10.0f) {
            closedSpawners[2] = true;
        } else {
            closedSpawners[2] = false;
        }

        if (Vector3.Distance(player, rightPosition) < 10.0f) {
            closedSpawners[3] = true;
        } else {
            closedSpawners[3] = false;
        }

    }

}
