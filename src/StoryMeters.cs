/*
 * Tracks story progress with two counters: count picks the marker position returned as the next
 * goal, while fillCount lights full markers in order. Reaching the last marker hides the creative
 * pickup, and a further IncreaseCount sets the game state to start the pre-explosion.
 */
using UnityEngine;

public class StoryMeters : MonoBehaviour {

	[HideInInspector]
	public int count;

	[HideInInspector]
	public int fillCount;

	public GameObject[] markerPositions;
	public GameObject[] emptyMarkers;
	public GameObject[] fullMarkers;

	public GameObject pickupCreative;

	public void ShowNextMarker() {
		fullMarkers[fillCount].SetActive(true);
		fillCount++;
	}

	public void IncreaseCount() {
		if (count < fullMarkers.Length) {
			count++;
			//hide creative on last marker
			if (count == fullMarkers.Length) {
				pickupCreative.SetActive(false);
			}
		}
		else {
			GameController.state = "startpreexplosion";
		}
	}

	public Vector3 GetGoal() {
		// Requires count below markerPositions.Length.
		return markerPositions[count].transform.position;
	}

	public void AnimateReset() {
		for (int i = 0; i < emptyMarkers.Length; i++) {
			if (emptyMarkers[i].activeSelf) {
				emptyMarkers[i].GetComponent<Animator>().SetTrigger("StoryMeterReset");
			}
		}
	}

	public void Reset() {
		count = 0;
		fillCount = 0;
		for (int i = 0; i < fullMarkers.Length; i++) {
			fullMarkers[i].SetActive(false);
		}
	}
	
}
