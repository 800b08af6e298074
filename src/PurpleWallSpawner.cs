/*
 * Alternates single walls between the left and right variants, starting on a random side, both
 * placed just below the center.
 */
using UnityEngine;

public class PurpleWallSpawner : WallSpawner {

    public PurpleWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {

        // Random.Range(2, 4) returns 2 or 3, choosing the starting side.
        r = Random.Range(2, 4);

        leftPosition = new Vector3(0, -0.5f, 0);
        rightPosition = new Vector3(0, -0.5f, 0);

    }

    public override void SpawnWalls() {

        if (r == 2) {
            ObjectPool.instance.GetObjectForType(type + " Left", false, leftPosition);

            r++;
        } else if (r == 3) {

            ObjectPool.instance.GetObjectForType(type + " Right", false, rightPosition);
            
            r--;
        }

    }
}
