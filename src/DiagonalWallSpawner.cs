/*
 * Spawns diagonal walls from the left or right side, switching sides each time, in a positive or
 * negative variant, each placed 7 units further out than the base side point.
 */
using UnityEngine;

public class DiagonalWallSpawner : WallSpawner {

    public DiagonalWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {



    }

    public override void SpawnWalls() {

        // Codes 0 and 1 are the left variants and 2 and 3 the right ones, so after the first wall
        // every pick lands on the other side.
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
            ObjectPool.instance.GetObjectForType(type + " Left Positive", false, leftPosition + new Vector3(-7, 0, 0));
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type + " Left Negative", false, leftPosition + new Vector3(-7, 0, 0));
        } else if (r == 2) {
            ObjectPool.instance.GetObjectForType(type + " Right Positive", false, rightPosition + new Vector3(7, 0, 0));
        } else if (r == 3) {
            ObjectPool.instance.GetObjectForType(type + " Right Negative", false, rightPosition + new Vector3(7, 0, 0));
        }


        lastR = r;

    }

}
