/*
 * Gives the player a room view and a reset key while Cubie is inside this trigger. Entering turns
 * off jumping and rotating, raises the main camera by 5 and tilts it down by 25 degrees, and saves
 * Cubie's position for both R and the fall catcher; leaving undoes all of it.
 */
using UnityEngine;

public class AntiJumpDetection : MonoBehaviour {
	
	Vector3 fallbackPosition;
	bool isInRoom = false;

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.name.Equals("Cubie")) 
		{
			LanveriaMovement.canJump = false;
			Rotation.canRotate = false;
			Vector3 camPos = Camera.main.transform.position;
			Vector3 camRot = Camera.main.transform.rotation.eulerAngles;
			camPos.y = camPos.y + 5f;
			camRot.x = camRot.x + 25f;
			Camera.main.transform.position = camPos;
			Camera.main.transform.rotation = Quaternion.Euler (camRot);
			isInRoom = true;
			// Taken at the moment of entry, so R and a fall both return Cubie to the spot where it
			// came into the room.
			fallbackPosition = other.gameObject.transform.position;
			Catcher.basePosition = fallbackPosition;

		}
	}

	void OnTriggerExit (Collider other)
	{
		if (other.gameObject.name.Equals("Cubie")) 
		{
			LanveriaMovement.canJump = true;
			Rotation.canRotate = true;
			Vector3 camPos = Camera.main.transform.position;
			Vector3 camRot = Camera.main.transform.rotation.eulerAngles;
			// These are exact inverses of the entry offsets, so the camera only returns to its old
			// pose if every enter is matched by one exit.
			camPos.y = camPos.y - 5f;
			camRot.x = camRot.x - 25f;
			Camera.main.transform.position = camPos;
			Camera.main.transform.rotation = Quaternion.Euler (camRot);
			isInRoom = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// R works only while inside. Besides moving Cubie back, it clears the sliding state and
		// frees movement, so a slide that was under way doesn't carry on from the reset spot;
		// jumping and rotating stay off until Cubie leaves.
		if (isInRoom && Input.GetKeyDown(KeyCode.R))
		{
			GameObject cubie = GameObject.Find ("Cubie");
			cubie.transform.position = fallbackPosition;
			Slip.sliding = false;
			LanveriaMovement.canMove = true;
			LanveriaMovement.canJump = false;
			Rotation.canRotate = false;
			Slip.vertical = 0;
			Slip.horizontal = 0;
		}
	}
}
