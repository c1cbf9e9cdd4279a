/*
 * Shows this trigger's message through the parent's GUI_Controller the first time the player
 * enters. When the player leaves, it starts the fade-out and destroys the trigger.
 */
using UnityEngine;

public class Message_Handler : MonoBehaviour {
	
	public string message = string.Empty;
	
	private GameObject player;
	private bool used;
	private GUI_Controller manager;

	void Awake() {
		player = GameObject.FindGameObjectWithTag("Player");
		// Needs a GUI_Controller on the direct parent.
		manager = transform.parent.GetComponent<GUI_Controller>();
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject == player && !used) {
			manager.setShowMsg(true);
			manager.setMessage(message);
			used = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.gameObject == player) {
			manager.setShowMsg(false);
			Destroy (this.gameObject);
		}
	}
}
