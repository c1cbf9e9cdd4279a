/*
 * Runs the two-button sequence around the middle platform. While Button_Room_1 reports pressed,
 * each frame lights the emitters, opens the maze door, clears the fire cubes, moves the player to
 * the pool respawn, shows message 3 and heals to full. Button_Room_2 lowers the platform below
 * Middle_Platform_End, then reparents it there and turns the emitters off. cutscene_count orders
 * the camera steps: -1 before button 1, 1 then 0 on its first frame, and -10 after button 2's
 * one-time step.
 */
using UnityEngine;

public class MiddlePlatformHandler : MonoBehaviour {
	private int num_emitters = 8;
	GameObject button2;
	GameObject button1;
	bool button2_pressed;
	bool arrived;
	bool cutscene_cam;
	public float lower_speed = 0;
	float time_start;
	public float time_for_cutscene;
	int cutscene_count = -1;
	
	// Use this for initialization
	void Start () {
		button1 = GameObject.Find ("Button_Room_1");
		button2 = GameObject.Find ("Button_Room_2");

		time_start = Time.timeSinceLevelLoad;
	}
	
	// Update is called once per frame
	void Update () {
		// enemy cutscene
		if (button1.GetComponent<ButtonController>().pressed) {
			turn_on_emitters();
			GameObject.Find("Wall_With_Door_Maze").transform.FindChild("Door").gameObject.SetActive(false);
			cutscene_cam = true;
			GameObject.Find("Middle_Platform_Camera_Origin").transform.FindChild("Middle_Platform_Camera").gameObject.SetActive(true);
			// Only the first press moves the count off -1, so later frames do not restart the
			// cutscene timer.
			if (cutscene_count == -1) {
				cutscene_count = 1;
			}
			// remove all fire cubes
			GameObject fire_origin = GameObject.Find("Fire_Cube_Origin");
			if (fire_origin) {
				int num = fire_origin.transform.childCount;
				// Destroy is deferred to the end of the frame, so childCount and child indexes
				// stay valid through the loop.
				for (int i = 0; i < num; i++) {
					Destroy(fire_origin.transform.GetChild(i).gameObject);
				}
				// GameObject.Find skips inactive objects, so later frames get null here and skip
				// the clearing.
				fire_origin.SetActive(false);
			}
			// move player 2 respawn behind pool
			GameObject.FindGameObjectWithTag("Player").transform.position = GameObject.Find("Front_of_Pool_Respawn").transform.position;
			// point them on msg
			GameObject.Find("Message_Handler").transform.FindChild("Message 3").gameObject.SetActive(true);
			// send message to player to increase to max health
			GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHandler>().handle_health_increase(GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHandler>().max_player_health);
		}
		if (button2.GetComponent<ButtonController>().pressed) {
			button2_pressed = true; // GOING DOWN
			// Needs count 0, meaning button 1 was pressed first; setting -10 makes this step run
			// only once.
			if (cutscene_count == 0) {
				GameObject.Find("Middle_Platform_Camera_Origin").transform.FindChild("Middle_Platform_Camera").gameObject.SetActive(true);
				cutscene_count = -10;
				// point them to exit
				GameObject.Find("Message_Handler").transform.FindChild("Message 5").gameObject.SetActive(true);
				// lower exit
				GameObject.Find("Exit_Spot").transform.FindChild("Portal Exit").gameObject.SetActive(true);
			}
		}
		if (cutscene_count == 1) {
			cutscene_count = 0;
			time_start = Time.timeSinceLevelLoad;
		}
		// The camera turns off time_for_cutscene seconds after the timer starts in the block
		// above.
		if (cutscene_cam && (Time.timeSinceLevelLoad - time_start >= time_for_cutscene)) {
			GameObject.Find("Middle_Platform_Camera_Origin").transform.FindChild("Middle_Platform_Camera").gameObject.SetActive(false);
			cutscene_cam = false;
		}

		// have platform begin to lower until it gets where it needs to be
		// after it does, disable emitters
		if (button2_pressed && !arrived) {
			GameObject new_parent = GameObject.Find("Middle_Platform_End");
			// Detaches the platform's parent from its own parent so it can be lowered on its own.
			gameObject.transform.parent.parent = null;
			// Moves at lower_speed units per second until it is below the end marker, possibly
			// overshooting by one frame's step. With lower_speed 0 it never arrives.
			if (gameObject.transform.parent.position.y >= new_parent.transform.position.y) {
				Vector3 new_pos = gameObject.transform.parent.position;
				new_pos.y -= lower_speed*Time.deltaTime;
				gameObject.transform.parent.position = new_pos;
			} else {
				GameObject.Find("Middle_Platform_Camera_Origin").transform.FindChild("Middle_Platform_Camera").gameObject.SetActive(false);
				turn_off_emitters();
				// Reparents this object, not its parent; arrived stops this block from running
				// again.
				gameObject.transform.parent = new_parent.transform;
				arrived = true;
			}
		}

	}

	void turn_on_emitters() {
		// Only direct children named exactly "Emitter" count, and each must have a "Fire_Emitted"
		// child.
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			GameObject emitter = gameObject.transform.GetChild(i).gameObject;
			if (emitter.name == "Emitter") {
				emitter.transform.FindChild("Fire_Emitted").gameObject.SetActive(true);
			}
		}
	}

	void turn_off_emitters() {
		for (int i = 0; i < gameObject.transform.childCount; i++) {
			GameObject emitter = gameObject.transform.GetChild(i).gameObject;
			if (emitter.name == "Emitter") {
				emitter.transform.FindChild("Fire_Emitted").gameObject.SetActive(false);
			}
		}
	}
}
