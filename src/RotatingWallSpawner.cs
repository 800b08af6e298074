/*
 * Spawns rotating walls from the left or right side in a CC or CW variant, so consecutive walls
 * come from opposite sides.
 */
using UnityEngine;

public class RotatingWallSpawner : WallSpawner {

    public RotatingWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {



    }

    public override void SpawnWalls() {

        // Codes 0 and 1 are left variants and 2 and 3 right ones; after a left wall only a right
        // one can follow, and the reverse.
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
            ObjectPool.instance.GetObjectForType(type + " Left CC", false, leftPosition);
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type + " Left CW", false, leftPosition);
        } else if (r == 2) {
            ObjectPool.instance.GetObjectForType(type + " Right CC", false, rightPosition);
        } else if (r == 3) {
            ObjectPool.instance.GetObjectForType(type + " Right CW", false, rightPosition);
        }


        lastR = r;

    }

}
