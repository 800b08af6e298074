/*
 * Spawns split walls from far above or below, alternating top and bottom, and skips an edge
 * flagged as near the player.
 */
using UnityEngine;

public class SplitWallSpawner : WallSpawner {
    
    public SplitWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {

        // Spawn points sit 45 units away vertically and 32.5 beyond the screen width sideways.
        topPosition = new Vector3(0, 45f, 0);
        bottomPosition = new Vector3(0, -45f, 0);

        leftPosition = new Vector3( -ResizeToScreen.width - 32.5f, 0, 0);
        rightPosition = new Vector3( ResizeToScreen.width + 32.5f, 0, 0);

    }
        
    public override void SpawnWalls() {

        do {

            // Picks the edge opposite lastR; the first call, with lastR at -1, picks top.
            if (lastR == 0) {
                r = 1;
            } else {
                r = 0;
            }


        } while (r == lastR || closedSpawners[r]);


        if (r == 0) {
            ObjectPool.instance.GetObjectForType(type + " Top", false, topPosition);
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type + " Bottom", false, bottomPosition);
        }  else if (r == 2) {
            ObjectPool.instance.GetObjectForType(type + " Left", false, leftPosition);
        } else if (r == 3) {
            ObjectPool.instance.GetObjectForType(type + " Right", false, rightPosition);
        }


        lastR = r;

    }

}
