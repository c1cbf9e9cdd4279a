/*
 * Parents any Pickup-tagged object that touches the player's trigger to the player, at the
 * player's origin.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	// Test for player pickup

	private GameObject stick;
	void Start() {
		stick = GameObject.Find ("Stick");
	}

	void Update() {
	
	}

	void OnTriggerEnter (Collider other) {

		if (other.CompareTag ("Pickup")) {
			other.transform.parent = gameObject.transform;
			other.transform.localPosition = new Vector3 (0, 0, 0);
		}
	}
		
}
