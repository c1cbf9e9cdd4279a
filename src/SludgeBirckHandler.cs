/*
 * A sludge brick catches fire when its Fire child is active or it touches burning things. While
 * burning, it loses 1 health per second, and its first burning physics step pushes it forward
 * once. Once moving, it is destroyed on hitting a Player, projectile, Wall, Cell_Wall or Box, and
 * it also destroys Cell_Wall and Box targets.
 */
using UnityEngine;

public class SludgeBirckHandler : MonoBehaviour {
	
	public bool on_fire = false;
	public bool moving = false;
	/// <summary>
	/// Seconds of burning before destruction: the default 15 lasts 15 seconds.
	/// </summary>
	public float health = 15.0f;
	public float thrust = 50.0f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (gameObject.transform.FindChild ("Fire").gameObject.activeInHierarchy) {
			on_fire = true;
		}
		if (on_fire) {
			health -= 1 * Time.deltaTime;
			if (health <= 0) {
				Destroy (gameObject, 0);
			}
		}
	}

	void FixedUpdate () {
		
		if (on_fire && !moving) {
			// moving is set first so the push happens only once.
			moving = true;
			Rigidbody rb = gameObject.GetComponent<Rigidbody> ();
			rb.AddForce (gameObject.transform.forward * thrust);
		}
	}
		
	void OnTriggerStay(Collider other) {
		int num_children = other.gameObject.transform.childCount;
		// An active Fire-tagged child also ignites the brick, which covers burning objects whose
		// flame is a child.
		for (int i = 0; i < num_children; i++) {
			if (other.gameObject.transform.GetChild (i).CompareTag ("Fire") && other.gameObject.transform.GetChild (i).gameObject.activeInHierarchy) {
				gameObject.transform.FindChild ("Fire").gameObject.SetActive (true);
			}
		}
		if (other.gameObject.CompareTag ("Fire")) {
			gameObject.transform.FindChild ("Fire").gameObject.SetActive (true);
		} 
	}

	// delete on trigger  
	void OnTriggerEnter(Collider other){
		if (moving) {
			if (other.CompareTag ("Player") || other.CompareTag ("Sludge_Projectile") || other.CompareTag ("Wall") || other.CompareTag ("Cell_Wall") || other.CompareTag("Box")) {
				Destroy (gameObject);
				// Destroy is deferred to the end of the frame, so this check still runs after the
				// brick's own Destroy.
				if (other.CompareTag ("Cell_Wall") || other.CompareTag ("Box")) {
					Destroy (other.gameObject);
				}
			}
		}
		if (moving && !other.CompareTag ("Sludge_Projectile") && !other.CompareTag ("Wall") && other.CompareTag ("Box")) {

		}

	} 
}
