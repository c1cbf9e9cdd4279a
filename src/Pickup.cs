/*
 * Attaches the object in front of a Player-tagged object that touches its trigger, and detaches it
 * when dropKey is pressed.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {

	public string dropKey = "q";

	void Start () {
	
	}

	void Update () {
	
		if (Input.GetKeyDown (dropKey)) {
			transform.parent = null;
		}
	}

	void OnTriggerEnter (Collider other) {

		if (other.CompareTag("Player")) {
			transform.parent = other.gameObject.transform;
			// The offset is the player collider's Z depth.
			transform.localPosition = new Vector3(0, 0, other.bounds.size.z) ;
		}
	}
}
