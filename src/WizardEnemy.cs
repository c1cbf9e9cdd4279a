/*
 * An enemy that reacts when the player is within detect_distance. Level 1 fires a burning sludge
 * brick every time_between_shots seconds. Level 2 keeps a single homing brick, steered toward the
 * player on each physics step, and spawns a new one after it is destroyed.
 */
using UnityEngine;

public class WizardEnemy : MonoBehaviour {

	public int level;
	public float detect_distance;
	public bool active = false;
	public float time_between_shots;
	public Material homing_material;

	private float start_time;

	private GameObject player;
	private GameObject homing_brick_obj;
	private Renderer homing_rend;
	private bool homing_brick = false;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		start_time = Time.timeSinceLevelLoad;
	}

	void Update () {
		if (check_if_close(player) && level == 1) {
			// start_time resets only when a shot fires, so after a long time out of range the
			// first close frame shoots at once.
			if (Time.timeSinceLevelLoad - start_time >= time_between_shots) {
				active = true;
				start_time = Time.timeSinceLevelLoad;
				spawn_brick ();
			}
			else {
				// active is true only on the frame a shot fires.
				active = false;
			}
		} else if (check_if_close (player) && level == 2 && !homing_brick) {
			// This flag limits the level to one homing brick, and FixedUpdate clears it once the
			// brick is destroyed.
			homing_brick = true;
			homing_brick_obj = spawn_brick ();
			homing_rend = homing_brick_obj.GetComponent<Renderer> ();
			homing_rend.material = homing_material;
		}

	}

	void FixedUpdate () {
		if (level == 2) {
			if (homing_brick_obj != null) {
				homing_brick_obj.transform.LookAt (player.transform);
				float brickSpeed = homing_brick_obj.GetComponent<SludgeBirckHandler> ().thrust;
				// The force is thrust divided by 15, for example 50 / 15 ≈ 3.3 per step, applied
				// toward the player.
				homing_brick_obj.GetComponent<Rigidbody> ().AddForce (homing_brick_obj.transform.forward * brickSpeed / 15);
					
			} else {
				homing_brick = false;
			}
		}
	}

	private bool check_if_close(GameObject to_check_for) {
		bool has_found = false;
		if (Vector3.Distance (transform.position, to_check_for.transform.position) <= detect_distance) {
			has_found = true;
		}
		return has_found;
	}

	private GameObject spawn_brick() {
		// Spawns one unit in front of the wizard, and its Fire child is lit so the brick's handler
		// launches it.
		GameObject brick = (GameObject) GameObject.Instantiate (Resources.Load ("Sludge_Brick"), gameObject.transform.position + gameObject.transform.forward, gameObject.transform.rotation);

		brick.transform.LookAt (player.transform);
		brick.SetActive (true);
		brick.transform.FindChild ("Fire").gameObject.SetActive (true);
		return brick;
	}
}
