/*
 * Each frame sets y scale to three times root's x scale, or its y scale when checkX is false,
 * keeping x and z at 1.
 */
using UnityEngine;

public class ScaleMatcher : MonoBehaviour {

    public GameObject root;

    public bool checkX;

    void Update() {

        if (checkX) {
            transform.localScale = new Vector3(1, (root.transform.localScale.x * 3), 1);
        } else {
            transform.localScale = new Vector3(1, (root.transform.localScale.y * 3), 1);
        }

    }

}
