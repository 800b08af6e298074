/*
 * Moves a split wall's outer part until it has traveled a set distance, then sets active on every
 * inner wall. The distance is 25 for top and bottom, 30 for left and right, plus 12 when the
 * selected soul is 4.
 */
using UnityEngine;

public class SplitWallOuter : WallMover {

    public string type = "none";
    public SplitWallInner[] walls;

    private float additionalMovement;

    /// <summary>
    /// Reset on enable; grows by speed times frame time every frame, even after the threshold.
    /// </summary>
    private float distanceTraveled;

	// Use this for initialization
	void OnEnable () {
        distanceTraveled = 0;
        if (SaveLoad.mySaveFile.CURRENT_SELECTED_SOUL == 4) {
            additionalMovement = 12f;
        } else {
            additionalMovement = 0f;
        }

	}
	
	// Update is called once per frame
	void Update () {

        distanceTraveled += speed * Time.deltaTime;

        switch (type) {
            case "top":

                // Past the threshold base.Update stops being called and ActivateWalls runs every
                // frame; at speed 10 a top wall gets there after 2.5 seconds, or 3.7 with the
                // extra 12.
                if (distanceTraveled >= (25 + additionalMovement)) {
                    ActivateWalls();
                } else {
                    base.Update();
                }

                break;
            case "bottom":

                if (distanceTraveled >= (25 + additionalMovement)) {
                    ActivateWalls();
                } else {
                    base.Update();
                }

                break;
            case "left":

                if (distanceTraveled >= (30 + additionalMovement)) {
                    ActivateWalls();
                } else {
                    base.Update();
                }

                break;
            case "right":

                if (distanceTraveled >= (30 + additionalMovement)) {
                    ActivateWalls();
                } else {
                    base.Update();
                }

                break;
            default:

                print("Split Wall Outter has an invalid type");

                break;

        }

	}

    void ActivateWalls() {
        for (int i = 0; i < walls.Length; i++) {
            walls[i].active = true;
        }
    }

}
