using UnityEngine;

public class Stick : MonoBehaviour {

	public bool onFire;
	public float stickHealth = 50.0f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (onFire) {
			// Loses 1 per second while burning, so 50 lasts about 50 s.
			stickHealth -= 1 * Time.deltaTime;
			if (stickHealth <= 0) {
				Destroy (gameObject, 0);
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag ("Fire")) {
			Transform stick_fire = transform.Find ("StickFire");
			stick_fire.gameObject.SetActive (true);
			onFire = true;
		}
	}
}
