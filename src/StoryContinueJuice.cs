/*
 * Spawns a requested number of continue pickups from the object pool one at a time, at least
 * spawnWait seconds apart, each with a sound and a jittered position.
 */
using UnityEngine;

public class StoryContinueJuice : MonoBehaviour {

	public Vector3 centralSpawnPosition;

	int pickupsToSpawn = 0;

	float counter = 0; 
	float spawnWait = 0.05f;

	// Update is called once per frame
	void Update () {
		SpawnPickups();
	}

	public void SetPickupQuantity(int q) {
		pickupsToSpawn = q;
	}

	void SpawnPickups() {
		if (pickupsToSpawn > 0 ) {
			if (counter > spawnWait) {
				SFXController.instance.shopSFX[0].Play();
				ObjectPool.instance.GetObjectForType("Pickup_Trail_Continue", false, DetermineSpawnPosition());
    			pickupsToSpawn--;
    			counter = 0;
    		}
    		else {
    			counter += Time.deltaTime;
    		}
		}
	}

	Vector3 DetermineSpawnPosition() {
		// The x and y offsets each fall between -0.5 and 0.6, so spawns lean slightly up and right
		// of centre.
		return centralSpawnPosition + new Vector3(Random.Range(-0.5f,0.6f),Random.Range(-0.5f,0.6f),0);
	}
}
