/*
 * Resets this object's world rotation on every enable.
 */
using UnityEngine;

public class WallRotationReset : MonoBehaviour {

    void OnEnable() {
        transform.rotation = Quaternion.identity;
    }

}
