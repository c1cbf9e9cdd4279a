/*
 * Each frame, casts a ray up to 100 units along the object's local up axis and logs when it hits
 * any collider.
 */
using UnityEngine;

public class PortalCollision : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
		Vector3 forward = transform.TransformDirection(Vector3.down); 
		if (Physics.Raycast (transform.position, -forward, 100)) {
			Debug.Log ("hi");
		}
	}
}
