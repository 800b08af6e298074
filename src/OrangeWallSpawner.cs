/*
 * Spawns walls at the top or bottom edge in a CW or CC variant, switching between the top pair and
 * the bottom pair each time.
 */
using UnityEngine;

public class OrangeWallSpawner : WallSpawner {
    
    public OrangeWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {

        // Top and bottom points move in to 10 and -10 from the base 12.5 and -13.
        topPosition = new Vector3(0, 10f, 0);
        bottomPosition = new Vector3(0, -10f, 0);

    }

    public override void SpawnWalls() {

        // Codes 0 and 1 are top variants and 2 and 3 bottom ones, so consecutive walls come from
        // opposite edges.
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
            ObjectPool.instance.GetObjectForType(type + " Top CW", false, topPosition);
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type + " Top CC", false, topPosition);
        } else if (r == 2) {
            ObjectPool.instance.GetObjectForType(type + " Bottom CW", false, bottomPosition);
        } else if (r == 3) {
            ObjectPool.instance.GetObjectForType(type + " Bottom CC", false, bottomPosition);
        }


        lastR = r;
    }


}
