/*
 * Adds Cube_Placeholder to room 1's shared progress at most once and plays a sound.
 */
using UnityEngine;

public class Rm1Detector1 : MonoBehaviour {
	public AudioSource audioSrc;
	private bool alreadyAdded = false;
	
	void OnTriggerEnter(Collider other) {
		Debug.Log ("1; OnColliderEnter: col = " + other.name);
		if ((other.name.Equals("Cube_Placeholder")) && !alreadyAdded) {
			LevelManager.room1Progress ++;
			alreadyAdded = true;
			audioSrc.Play ();
		}

		// Tested on every entry, not only the counting one, so the Door1 pair goes as soon as
		// anything enters here with progress at 2.
		if (LevelManager.room1Progress == 2) {
			Destroy (GameObject.Find ("Door1"));
			Destroy (GameObject.Find ("Door1b"));
		}
    }
}
