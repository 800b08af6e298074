using UnityEngine;

public class SplitWallInner : Wall {

    public bool active;

	// Use this for initialization
	void OnEnable () {
	    base.OnEnable();
        active = false;
	}
	
	// Update is called once per frame
	void Update () {

        // Holds still until the outer wall sets active, but can still kill while waiting.
        if (active) {
            base.Update();
        } else {
            LateKillCheck();
        }

	}
}
