using UnityEngine;

public class PortalDetect : MonoBehaviour {

	public string sceneToLoad = string.Empty;
	public string tagToLookFor = string.Empty;

	void Start () {
	
	}
	
	void Update () {
		// Triggers when whatever the ray first hits carries the wanted tag; anything in between
		// blocks it.
		if (checkPortalCast (tagToLookFor)) { // check for portal collision w/ player
			// Only an ExitPortal raises the level count before the scene loads.
			if (gameObject.tag == "ExitPortal") { // increment level if the starting level is exited
				GameObject.Find ("MasterLevelHandler").GetComponent<LevelProgressTracker> ().inc_level ();
			}
			Application.LoadLevel (sceneToLoad);
		}
	}

	private bool checkPortalCast(string whatToLookFor) {
		// checks for collision
		RaycastHit hit;
		// Two negations make this the object's local forward direction.
		Vector3 forward = transform.TransformDirection(-Vector3.forward);
		// Draws only the first 10 units of the 100-unit cast.
		Debug.DrawRay (transform.position, -forward * 10, Color.green); 
		if (Physics.Raycast (transform.position, -forward, out hit, 100)) {
			return hit.collider.gameObject.tag == whatToLookFor;
		}
		return false;
	}

}
