/*
 * Spawns one wall per interval from the top, bottom, left or right edge, switching between the
 * vertical and horizontal pairs and skipping edges the player is close to.
 */
using UnityEngine;

public class FourWaySpawner : WallSpawner {

    public FourWaySpawner(float _startWait, float _spawnWait, string _type) : base(_startWait, _spawnWait, _type) {

        // Coin walls use side points 3 units past the screen width instead of the base 3.7.
        if (type == "Coin Wall") {
            leftPosition = new Vector3(-ResizeToScreen.width - 3f, 0, 0);
            rightPosition = new Vector3(ResizeToScreen.width + 3f, 0, 0);
        }

    }

    public override void SpawnWalls() {

        // closedSpawners is refreshed just before this call, so an edge within 12 (top/bottom) or
        // 10 (sides) units of the player is rejected.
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
            ObjectPool.instance.GetObjectForType(type + " Top", false, topPosition);
        } else if (r == 1) {
            ObjectPool.instance.GetObjectForType(type + " Bottom", false, bottomPosition);
        } else if (r == 2) {
            ObjectPool.instance.GetObjectForType(type + " Left", false, leftPosition);
        } else if (r == 3) {
            ObjectPool.instance.GetObjectForType(type + " Right", false, rightPosition);
        }

        lastR = r;
    }


}
