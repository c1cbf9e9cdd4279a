/*
 * Moves the player object from keyboard input and passes trigger contacts, by object name, to
 * LocationManager and LevelManager. Update moves and turns the object and records a Space press.
 * FixedUpdate uses that press to add upward velocity when the object is grounded. The static
 * canMove and canJump flags are shared with other scripts: Portal and Slip set canMove false to
 * freeze the player.
 */
using UnityEngine;

public class LanveriaMovement : MonoBehaviour {
	public static bool canMove = true;
	public static bool canJump = true;

	float viewX;
	public float speed;
	public bool isInAir = false;

	float timeJumped;
	bool jumpPressed;

	void OnCollisionEnter(Collision hit){
		// Landing on an object tagged Floor ends the airborne state before the one-second timeout
		// in Update.
		if (hit.gameObject.tag == "Floor") {
			isInAir = false;
		}
	}
    
	void OnTriggerEnter(Collider other){
		if (other.name.Contains ("Area")) {
			LocationManager.updateView (other.name);
		}
		if(other.name.Contains("Rm2Cylinder")){
			LevelManager.HitCylinder(other.gameObject);
		}
		if(other.name.Contains("Door")){
			LevelManager.UnlockDoor(other.gameObject);
		}
	}
    
    void Update () {
		if(canMove){
			//ButtonsToAxis a, d, w, s 97, 100, 119, 115
			//ButtonsToAxis <-, ->, arrows 276, 275, 273, 274
			int x = 0;
			// When both keys of a pair are held, the later check wins, so D beats A and S beats W.
			if(Input.GetKey (KeyCode.A)){
				x = -1;
			} if (Input.GetKey (KeyCode.D)) {
				x = 1;
			}
			int z = 0;
			if(Input.GetKey(KeyCode.W)){
				z = 1;
			} if (Input.GetKey (KeyCode.S)) {
				z = -1;
			}
			// Translate works in local space by default. At speed 5 and 60 frames per second, each
			// frame moves about 0.083 units.
			transform.Translate(x * Time.deltaTime * speed, 0, z * Time.deltaTime * speed);
			int tBy = 0;
			if(Input.GetKey(KeyCode.RightArrow)){
				tBy = 1;
			} if (Input.GetKey (KeyCode.LeftArrow)) {
				tBy = -1;
			}
			// The turn is per frame and not scaled by deltaTime, so speed 4 turns 2 degrees every
			// frame. LeftArrow wins when both arrows are held.
			transform.Rotate (Vector3.up, tBy * speed / 2, Space.World);
		}

		// One second after timeJumped, isInAir clears even without a Floor collision, so jumping
		// cannot stay blocked.
		if (isInAir && Time.time - 1 >= timeJumped) {
			isInAir = false;
		}

		// Kept for the next physics step, which may not run in this frame.
		if (Input.GetKeyDown(KeyCode.Space)) {
			jumpPressed = true;
		}
	}
	
	void FixedUpdate(){
		if(canMove && !isInAir && canJump && jumpPressed){
			isInAir = true;
			timeJumped = Time.time;
			GetComponent<Rigidbody>().velocity += Vector3.up * 5;
		}
		// Cleared on every physics step, so a press made while airborne is dropped rather than
		// saved for the landing.
		jumpPressed = false;
	}
}
