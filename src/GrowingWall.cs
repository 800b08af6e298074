/*
 * Makes a wall pulse while it moves: it grows along axesToScale until a tracked size reaches 2,
 * then shrinks back to 0.5 and repeats, slowing as it grows and speeding up as it shrinks. Scale
 * and speed are restored on every enable.
 */
using UnityEngine;

public class GrowingWall : MonoBehaviour {

    public float changeInSpeed;
    public Wall wall;
    public Vector3 axesToScale;
    public float growthRate;

    private float originalSpeed;
    private Vector3 originalScale;
    private float currentSize;
    private float minSize = 0.5f;
    private float maxSize = 2f;
    private bool isGrowing = true;

	/// <summary>
	/// Captured once, so each pooled reuse through OnEnable starts from these values.
	/// </summary>
	void Awake() {
        originalScale = transform.localScale;
        originalSpeed = wall.speed;
    }

    void OnEnable() {
        transform.localScale = originalScale;
        wall.speed = originalSpeed;

        currentSize = minSize;
        isGrowing = true;
    }

	void Update() {

        if (isGrowing) {

            if (currentSize < maxSize) {
                transform.localScale += axesToScale * growthRate * Time.deltaTime;
                wall.speed -= changeInSpeed * Time.deltaTime;
                // currentSize adds the length of each scale step, not the real scale; with
                // axesToScale (1, 1, 0) and growthRate 1, one second adds about 1.41.
                currentSize += (axesToScale * growthRate * Time.deltaTime).magnitude;
            } else {
                isGrowing = false;
            }

        } else {

            if (currentSize > minSize) {
                transform.localScale -= axesToScale * growthRate * Time.deltaTime;
                wall.speed += changeInSpeed * Time.deltaTime;
                currentSize -= (axesToScale * growthRate * Time.deltaTime).magnitude;
            } else {
                isGrowing = true;
            }

        }

	}
}
