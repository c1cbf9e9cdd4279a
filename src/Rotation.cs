/*
 * Tilts this object around the world X axis with the up and down arrows while the shared canMove
 * and canRotate flags allow it.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {
	public float speed;
	public static bool canMove = true;
	public static bool canRotate = true;

	void Start () {
		// A zero or negative inspector speed becomes 1, so the arrows always tilt the object.
		if(speed <= 0){
			speed = 1;
		}
	}

	void Update () {
		if(canMove){
			if(Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.DownArrow)){
				int upDown = 0;
				if(Input.GetKey (KeyCode.UpArrow)){
					upDown = 1;
				} if (Input.GetKey (KeyCode.DownArrow)) {
					// Down wins when both arrows are held; Up turns by −speed degrees each frame.
					upDown = -1;
				}

				if(canRotate){
					transform.Rotate(Vector3.right, -upDown * speed, Space.World);
				}
			}
		}
	}
}
