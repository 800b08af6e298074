/*
 * Spawns walls by switching between the top/bottom pair and the left/right pair of edges, each at
 * a fixed point set wider apart than the base defaults, with no difficulty adjustment.
 */
using UnityEngine;

public class ClearWallSpawner : WallSpawner {
    
    public ClearWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {

        topPosition = new Vector3(0, 10f, 0);
        bottomPosition = new Vector3(0, -11f, 0);

        leftPosition = new Vector3(-15f, 0, 0);
        rightPosition = new Vector3(15f, 0, 0);

        // Set after the base constructor's Start, so it replaces the soul-based value.
        difficultyAdjustment = 0;
    }

    public override void SpawnWalls() {

        // With lastR at -1 before the first wall any of the four edges can be picked;
        // closedSpawners is not checked here.
        do {

            if (lastR == 0 || lastR == 1) {
                r = Random.Range(2, 4);
            } else if (lastR == 2 || lastR == 3) {
                r = Random.Range(0, 2);
            } else {
                r = Random.Range(0, 4);
            }

        } while (r == lastR);


        if (r == 0) {
            ObjectPool.instance.GetObjectForType(type + " Top", false, topPosition);
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type + " Bottom", false, bottomPosition);
        } else if (r == 2) {
            ObjectPool.instance.GetObjectForType(type + " Left", false, leftPosition);
        } else if (r == 3) {
            ObjectPool.instance.GetObjectForType(type + " Right", false, rightPosition);
        }

        lastR = r;

    }

}
