/*
 * Spawns each pooled wall at a random integer point, x from -8 to 7 and y from -6 to 5, with a
 * random rotation.
 */
using UnityEngine;

public class AppearingWallSpawner : WallSpawner {
    
    public AppearingWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {

        // Runs after the base constructor's Start, so it replaces any soul-based adjustment set
        // there.
        difficultyAdjustment = 0;

    }

    public override void SpawnWalls() {

        GameObject go = ObjectPool.instance.GetObjectForType(type, false, new Vector3(Random.Range(-8, 8), Random.Range(-6, 6), 0));
        go.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0f, 360f));

    }

}
