/*
 * When touched by a Fire or StickFire object, the sludge lights its SludgeFire child, spawns smoke
 * at its position and removes itself after 3 seconds.
 */
using UnityEngine;

public class Sludge : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.CompareTag ("Fire") || other.gameObject.CompareTag ("StickFire")) {
			Transform sludge_fire = transform.Find ("SludgeFire");
			sludge_fire.gameObject.SetActive (true);
			// The SludgeSmoke resource is activated explicitly after spawning.
			GameObject smoke = (GameObject) GameObject.Instantiate(Resources.Load("SludgeSmoke"));
			smoke.transform.position = gameObject.transform.position;
			smoke.SetActive (true);
			Destroy (gameObject, 3.0f);
		}
		if (other.CompareTag ("Player")) {
			
		}
	}
}
