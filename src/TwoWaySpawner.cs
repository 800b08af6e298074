/*
 * Alternates walls between the left and right sides, starting on a random side.
 */
using UnityEngine;

public class TwoWaySpawner : WallSpawner {
    
    public TwoWaySpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {

        r = Random.Range(2, 4);

        if (type == "Rotating Wall" && SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL == 5) {
            // Replaces the base value of spawnWait/2 for this type; with spawnWait 5 the interval
            // becomes 4 seconds instead of 2.5.
            difficultyAdjustment = (spawnWait/5f);
        }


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
