/*
 * Tracks player health, powerups and death. The Health_Bar slider holds the health value, and
 * current_health is copied from it after every change. The p key cycles through owned powerups and
 * back to normal. While powerup 0 is active, sludge does no harm and a left click drops a sludge
 * brick. At zero health the exit window opens and time stops.
 */
using UnityEngine; 
using UnityEngine.UI;

public class PlayerHandler : MonoBehaviour {

	// References
	public float max_player_health = 200;

	// HP variables
	public float health_start = 200;
	private float fire_damage = 150f;
	private float sludge_damage = 500f;
	private float steam_damage = 75f;
	public float current_health;

	// material variables
	public Material death_material;
	private Texture start_texture;

	// powerups variables
	public int num_powerups;
	private int[] powerups;
	private int cur_mat_index = -1;

	private bool powerup_on = false;
	private GameObject sludge_trail_origin;

	void Start () {
		Time.timeScale = 1;
		// Max health comes from the slider's current value, so the bar must start full in the
		// scene.
		max_player_health = GameObject.Find ("Health_Bar").GetComponent<Slider>().value;
		health_start = max_player_health;
		current_health = health_start;

		start_texture = gameObject.GetComponent<Renderer> ().material.mainTexture;

		// One slot per powerup, where 1 means owned. num_powerups must be at least 1, because
		// pickups write slot 0.
		powerups = new int[num_powerups];
	}
		
	void Update () {

		if (Input.GetKeyDown ("p")) { // when the player presses the powerup button
			// Example with num_powerups 1: pressing p moves from -1 to 0, and pressing again gives
			// 1, which is at least 1, so the player returns to normal at -1.
			int next_index = cur_mat_index + 1;
			if (next_index >= num_powerups) { // edge case when changing back to normal
				next_index = -1;
				cur_mat_index = -1;
				gameObject.GetComponent<Renderer> ().material.mainTexture = start_texture;
				powerup_on = false;
			} else {
				// An unowned slot is still stepped onto, but the look and powerup_on stay
				// unchanged.
				if (powerups [next_index] == 1) { // check that user owns powerup and allow them to use it
					powerup_on = true;
					switch (next_index) {
					case 0:
						gameObject.GetComponent<Renderer> ().material.mainTexture = Resources.Load ("Sludge_Mat") as Texture;
						break;
					default:
						gameObject.GetComponent<Renderer> ().material.mainTexture = Resources.Load ("Sludge_Mat") as Texture;
						break;
					}
				} 
				cur_mat_index = next_index;
			}
		}

		if (Input.GetMouseButtonDown (0) && cur_mat_index == 0 && powerup_on) {
			sludge_drop ();
		}

		// This runs every frame while dead, and timeScale 0 stops time-based updates.
		if (current_health <= 0f) { // when player HP is <= 0, player has died
			GameObject.Find ("Health_UI").transform.FindChild ("Exit Window").gameObject.SetActive (true);
			GameObject.Find ("Health_UI").transform.FindChild ("Exit Window").FindChild ("ExitText").gameObject.GetComponent<Text> ().text = "You Died!";
			Time.timeScale = 0;
			gameObject.GetComponent<Renderer> ().material = death_material;
		}

		// The 0.01 threshold keeps Escape from toggling the window after death.
		if (Input.GetKeyDown (KeyCode.Escape) && current_health > 0.01f) { // escape menu
			bool is_menu_opened = GameObject.Find ("Health_UI").transform.FindChild ("Exit Window").gameObject.activeSelf;
			GameObject.Find ("Health_UI").transform.FindChild ("Exit Window").gameObject.SetActive (!is_menu_opened);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag ("Powerup") && other.gameObject.name == "Sludge_Powerup") { // player has picked up a powerup
			powerups [0] = 1;
			Destroy (other.gameObject);
			GameObject.Find ("Message_Handler").transform.FindChild ("Message 4").gameObject.SetActive (true); // Allows message to be viewed
		}

		if (other.CompareTag ("Sludge_Projectile")) {
			if (powerup_on && cur_mat_index == 0) { // check if player is using powerup, does not take any damage if it does
				
			} else {
				// handle_health_decrease scales by frame time, so a single hit costs about 500 ×
				// 0.02 = 10 health at 50 frames per second.
				handle_health_decrease (sludge_damage);
			}
		}
	}

	void OnTriggerStay (Collider other) {
		if (other.CompareTag ("Fire")) {
			// Called on every physics step of contact, this drains roughly fire_damage health per
			// second.
			handle_health_decrease (fire_damage);
		} 
		if (other.CompareTag ("Sludge")) {
			if (powerup_on && cur_mat_index == 0) { // check if player is using powerup, does not take any damage if it does
			
			} else {
				handle_health_decrease (sludge_damage);
			}
		} 
		if ( other.CompareTag ("Steam")) {
			handle_health_decrease (steam_damage);

		}
	}

	private void sludge_drop() {
		// Spawns 5 units ahead, turned 90 degrees, with its Fire child switched off so it starts
		// unlit.
		GameObject brick = (GameObject ) GameObject.Instantiate (Resources.Load ("Sludge_Brick"), gameObject.transform.position + 5 * gameObject.transform.forward, gameObject.transform.rotation);
		brick.transform.Rotate (0, 90, 0);
		brick.name = "Sludge_Brick";

		brick.transform.FindChild ("Fire").gameObject.SetActive (false);
		brick.SetActive (true);
	}
		
	/// <summary>
	/// Spawns the trail origin 5 units along world Z from the player, not along the player's
	/// facing.
	/// </summary>
	private GameObject create_sludge_origin() {
		GameObject node = (GameObject )GameObject.Instantiate (Resources.Load ("Sludge_Trail_Origin"));
		node.name = "Sludge_Trail_Origin";
		Vector3 spawn_point = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z + 5);
		node.transform.position = spawn_point;
		node.SetActive (true);
		return node;
	}

	/// <summary>
	/// Damage is a per-second rate multiplied by frame time.
	/// </summary>
	public void handle_health_decrease(float damage) {
		Slider hp_bar = GameObject.Find ("Health_Bar").GetComponent<Slider> ();
		hp_bar.value -= Time.deltaTime * damage;
		current_health = hp_bar.value;
	}

	/// <summary>
	/// Adds a flat amount with no frame scaling, and Slider keeps the value within its range.
	/// </summary>
	public void handle_health_increase(float health) {
		Slider hp_bar = GameObject.Find ("Health_Bar").GetComponent<Slider> ();
		hp_bar.value += health;
		current_health = hp_bar.value;
		Debug.Log (current_health);
	}


}
