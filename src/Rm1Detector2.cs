/*
 * Adds Hexathing_Placeholder to room 1's shared progress at most once and plays a sound.
 */
using UnityEngine;

public class Rm1Detector2 : MonoBehaviour {
	public AudioSource audioSrc;
	private bool alreadyAdded = false;

	void OnTriggerEnter(Collider other) {
		Debug.Log ("2; OnColliderEnter: col = " + other.name);
		if ((other.name.Equals("Hexathing_Placeholder")) && !alreadyAdded) {
            LevelManager.room1Progress ++;
			alreadyAdded = true;
			audioSrc.Play ();
		}

		// Either detector may count second, so each checks the shared total after its own entry.
		if (LevelManager.room1Progress == 2) {
            FadeDoor.fade = true;
		}
    }
}
