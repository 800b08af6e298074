/*
 * Spawns walls in mirrored pairs from opposite edges, shifted 10 units in opposite directions,
 * switching between a top/bottom pair and a left/right pair each time.
 */
using UnityEngine;

public class PinkWallSpawner : WallSpawner {

    public PinkWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {



    }

    /// <summary>
    /// Shift for the top and bottom walls of a pair.
    /// </summary>
    Vector3 horizontalBias = new Vector3(10f, 0, 0);
    Vector3 verticalBias = new Vector3(0, 10f, 0);

    public override void SpawnWalls() {

        do {

            if (lastR == 0 || lastR == 1) {
                r = Random.Range(2, 4);
            } else if (lastR == 2 || lastR == 3) {
                r = Random.Range(0, 2);
            } else {
                r = Random.Range(0, 4);
            }

        } while (r == lastR);

        // Code 0 puts the top wall right of center and the bottom wall left; code 1 swaps them.
        // With the base points, code 0 gives (10, 12.5) and (-10, -13).
        if (r == 0) {
            ObjectPool.instance.GetObjectForType(type + " Top", false, topPosition + horizontalBias);
            ObjectPool.instance.GetObjectForType(type + " Bottom", false, bottomPosition - horizontalBias);
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type + " Top", false, topPosition - horizontalBias);
            ObjectPool.instance.GetObjectForType(type + " Bottom", false, bottomPosition + horizontalBias);
        } else if (r == 2) {
            // Side pairs also drop half a unit; code 2 gives the left wall y 9.5 and the right
            // wall y -10.5.
            ObjectPool.instance.GetObjectForType(type + " Left", false, leftPosition + verticalBias - new Vector3(0, 0.5f, 0));
            ObjectPool.instance.GetObjectForType(type + " Right", false, rightPosition - verticalBias - new Vector3(0, 0.5f, 0));
        } else if (r == 3) {
            ObjectPool.instance.GetObjectForType(type + " Left", false, leftPosition - verticalBias - new Vector3(0, 0.5f, 0));
            ObjectPool.instance.GetObjectForType(type + " Right", false, rightPosition + verticalBias - new Vector3(0, 0.5f, 0));
        }  
            
             

        lastR = r;

    }

}
