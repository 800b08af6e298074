/*
 * On enable, restores each entry of walls to the local position at the same index in positions.
 */
using UnityEngine;

public class ResetWallInnerWalls : MonoBehaviour {

    public GameObject[] walls;
    public Vector3[] positions;

    void OnEnable() {

        for (int i = 0; i < walls.Length; i++) {
            walls[i].transform.localPosition = positions[i];
        }

    }

}
