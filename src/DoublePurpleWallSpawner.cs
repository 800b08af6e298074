/*
 * Spawns a left and a right wall together every interval, both at (0, -0.5), half a unit below the
 * center.
 */
using UnityEngine;

public class DoublePurpleWallSpawner : WallSpawner {
    
    public DoublePurpleWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {

        leftPosition = new Vector3(0, -0.5f, 0);
        rightPosition = new Vector3(0, -0.5f, 0);

    }
        
    public override void SpawnWalls() {

        ObjectPool.instance.GetObjectForType(type + " Left", false, leftPosition);
        ObjectPool.instance.GetObjectForType(type + " Right", false, rightPosition);

    }

}
