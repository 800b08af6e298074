/*
 * Spawns walls from the screen edges, switching between the top/bottom pair and the left/right
 * pair, skipping edges near the player, and scatters each wall along its edge.
 */
using UnityEngine;

public class BlizzardWallSpawner : WallSpawner {

    /// <summary>
    /// Horizontal spread for top and bottom walls; with ResizeToScreen.width 10 the x offset falls
    /// in -6..6.
    /// </summary>
    float widthBias = ResizeToScreen.width - 4f;
    float heightBias = 5f;

    public BlizzardWallSpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {



    }

    public override void SpawnWalls() {

        // After top or bottom (0, 1) only left or right (2, 3) can follow, and the reverse; an
        // edge flagged in closedSpawners is redrawn.
        do {

            if (lastR == 0 || lastR == 1) {
                r = Random.Range(2, 4);
            } else if (lastR == 2 || lastR == 3) {
                r = Random.Range(0, 2);
            } else {
                r = Random.Range(0, 4);
            }

        } while (r == lastR || closedSpawners[r]);

        if (r == 0) {
            ObjectPool.instance.GetObjectForType(type + " Top", false, topPosition + new Vector3(Random.Range(-widthBias, widthBias), 0, 0));
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type + " Bottom", false, bottomPosition + new Vector3(Random.Range(-widthBias, widthBias), 0, 0));
        } else if (r == 2) {
            // Side walls shift vertically by -6 to 4, the ±5 range moved down one unit.
            ObjectPool.instance.GetObjectForType(type + " Left", false, leftPosition + new Vector3(0, Random.Range(-heightBias, heightBias) - 1, 0));
        } else if (r == 3) {
            ObjectPool.instance.GetObjectForType(type + " Right", false, rightPosition + new Vector3(0, Random.Range(-heightBias, heightBias) - 1, 0));
        }

        lastR = r;

    }

}
