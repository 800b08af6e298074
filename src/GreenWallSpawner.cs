/*
 * Spawns walls in bursts of three, one every 0.35 seconds, from three different edges, then waits
 * a full spawnWait until base Update calls SpawnWalls to start the next burst.
 */
using UnityEngine;

public class GreenWallSpawner : WallSpawner {

    private float smallSpawnWait = 0.35f;
    private float spawnCounter;

    private int wallsSpawned;
    private int numberOfWallsToSpawn = 3;

    /// <summary>
    /// Starts true, so the first burst begins on the first Update without waiting for startWait.
    /// </summary>
    private bool canSpawn = true;

    /// <summary>
    /// Edge used two walls ago; together with lastR it bars repeats within a burst.
    /// </summary>
    private int firstR = -1;

    public GreenWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {



    }

    public override void Update() {

        if (canSpawn) {

            SpawnMultipleWalls();

        } else {

            base.Update();

        }
    }

    public override void SpawnWalls() {
        canSpawn = true;
    }

    public void SpawnSingleWall() {

        // Excluding both earlier edges makes the three walls of one burst come from three
        // different sides.
        do {

            r = Random.Range(0, 4);
            
        } while (r == lastR || r == firstR);

        if (r == 0) {
            ObjectPool.instance.GetObjectForType(type + " Top", false, topPosition);
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type + " Bottom", false, bottomPosition);
        } else if (r == 2) {
            ObjectPool.instance.GetObjectForType(type + " Left", false, leftPosition);
        } else if (r == 3) {
            ObjectPool.instance.GetObjectForType(type + " Right", false, rightPosition);
        }

        firstR = lastR;
        lastR = r;

    }

    public void SpawnMultipleWalls() {

        if (spawnCounter < smallSpawnWait) {
            spawnCounter += Time.deltaTime;
        } else {
            SpawnSingleWall();
            wallsSpawned++;
            spawnCounter = 0;
        }

        // After the third wall the history is cleared so the next burst may start from any edge,
        // and SetSpawnWait delays it by the unadjusted spawnWait.
        if (wallsSpawned >= numberOfWallsToSpawn) {
            wallsSpawned = 0;
            canSpawn = false;

            firstR = -1;
            lastR = -1;

            SetSpawnWait();
        }

    }

}
