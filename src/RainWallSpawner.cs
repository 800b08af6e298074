/*
 * Drops walls from the top edge in one of three lanes, center or 6.5 units to either side, never
 * the same lane twice in a row.
 */
using UnityEngine;

public class RainWallSpawner : WallSpawner {

    public Vector3 bias = new Vector3(6.5f, 0, 0);

    public RainWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {



    }

    public override void SpawnWalls() {

        do {

            // Picks 0, 1 or 2; with lastR at -1, any lane can come first.
            r = Random.Range(0, 3);

        } while (r == lastR);

        if (r == 0) {
            ObjectPool.instance.GetObjectForType(type, false, topPosition - bias);
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type, false, topPosition);
        } else if (r == 2) {
            ObjectPool.instance.GetObjectForType(type, false, topPosition + bias);
        }

        lastR = r;
    }

}
