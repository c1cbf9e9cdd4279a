using UnityEngine;

/// <summary>
/// A button on the castle floor: pressed while the player stands on it.
/// </summary>
public class ButtonController : MonoBehaviour {
	public bool pressed;

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag ("Player")) {
			pressed = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.CompareTag ("Player")) {
			pressed = false;
		}
	}
}
