/*
 * Moves the object along its local X and Z axes from input, at speed units per second.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

	public float speed;

	void Start () {
	
	}

	void Update () {
		transform.Translate (Input.GetAxis ("Horizontal") * Time.deltaTime * speed, 0, Input.GetAxis ("Vertical") * Time.deltaTime * speed);
	}
}
