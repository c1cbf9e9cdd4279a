using UnityEngine;
/// <summary>
/// Colour-code puzzle: each key press grades the previous row of pegs, punishes a miss with damage
/// and falling cubes, and reveals the next row.
/// </summary>
public class MasterMind : MonoBehaviour {
	public string key = "h";
	int num_tries = 10;
	int num_cols = 3;

	GameObject pool_base;
	Renderer pool_rend;
	Vector3 pool_center;
	Vector3 pool_extent;

	GameObject back_wall;
	GameObject left_wall;
	GameObject right_wall;
	GameObject front_wall;
	float LR_distance;
	float FB_distance;

	/// <summary>
	/// Material names must start with one of these words followed by a space, since check_row
	/// compares the text before the first space.
	/// </summary>
	string[] list_of_colors = {"Red", "Green", "Blue", "Purple", "Pink", "Orange", "Black", "White"};
	GameObject[,] spawn_points;
	int num_rows;

	int cur_try;

	string[] code;

	bool playing = true;

	// Use this for initialization
	void Start () {
		pool_base = GameObject.Find ("Pool_Water");
		back_wall = GameObject.Find ("Back_Wall_Pool");
		left_wall = GameObject.Find ("Left_Wall_Pool");
		right_wall = GameObject.Find ("Right_Wall_Pool");
		front_wall = GameObject.Find ("Front_Wall_Pool");
		LR_distance = Mathf.Abs(Vector3.Distance(left_wall.transform.localPosition, right_wall.transform.localPosition));
		FB_distance = Mathf.Abs(Vector3.Distance(front_wall.transform.localPosition, back_wall.transform.localPosition));
		pool_rend = pool_base.GetComponent<Renderer>();
		pool_center = pool_rend.bounds.center;
		pool_extent = pool_rend.bounds.extents;

		num_rows = num_tries;
		spawn_points = new GameObject[num_rows, num_cols];
		code = new string[num_cols];
		gen_spawn_array ();
		gen_code ();
		for (int i = 0; i < num_cols; i++) {
			Debug.Log (code[i]);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (playing) {
			// cur_try runs 0..num_tries; press 0 only reveals row 0 without grading, so it has
			// no penalty.
			if (Input.GetKeyDown (key) && (cur_try <= num_tries)) {
				// spawn row
				// check input: spawn fire if incorrect
				bool correct = false;
				if (cur_try != 0) {
					correct = check_row(cur_try - 1);
				}
				if (!correct) {
					if (cur_try != 0) {
						GameObject player = GameObject.FindGameObjectWithTag("Player");
						// Four times current health, scaled by the frame time in
						// handle_health_decrease, so a miss takes a share of what is left.
						player.GetComponent<PlayerHandler>().handle_health_decrease(player.GetComponent<PlayerHandler>().current_health * 4);
						GameObject.Find("Fire_Cube_Origin").GetComponent<FireCubeSpawn>().activate = true;
					}
					
					if (cur_try != num_tries) { // don't spawn last wave of spheres
						spawn_row (cur_try);
					}

				} else {
					// disable back wall of pool
					GameObject.Find("Back_Wall_Pool").SetActive(false);
					// Pushing cur_try past num_tries together with playing = false ends the puzzle
					// without the final check below.
					cur_try = num_tries;
					playing = false;
				}
				cur_try++;
			} 

			// After the last row is graded as wrong in the branch above, this grades it again and
			// applies the lethal penalty.
			if (cur_try > num_tries && playing) {
				if (check_row(num_tries - 1)) {
					back_wall.SetActive(false);
				} else {
					GameObject.Find("Fire_Cube_Origin").GetComponent<FireCubeSpawn>().activate = true;
					GameObject player = GameObject.FindGameObjectWithTag("Player");
					player.GetComponent<PlayerHandler>().handle_health_decrease(player.GetComponent<PlayerHandler>().current_health * 100);
				}
				playing = false;
			}
		}
	}

	void gen_spawn_array() {
		for (int i = 0; i < num_rows; i++) {
			for (int j = 0; j < num_cols; j++) {
				GameObject spawn_point = (GameObject) Instantiate(Resources.Load("MasterMind_Button"));
				spawn_point.SetActive(false);
				spawn_point.name = "MM" + i + j;
				// Centres each peg in its cell: with LR_distance 9 and 3 columns, column 1 sits at
				// left wall x + 3 + 1.5.
				float new_LR_pos = ((LR_distance / num_cols) * j) + left_wall.transform.position.x;
				float new_FB_pos = ((FB_distance / num_rows) * i) + front_wall.transform.position.z;
				Vector3 new_pos = new Vector3(new_LR_pos + (LR_distance/(2 *num_cols)), pool_base.transform.position.y, new_FB_pos + (FB_distance/(2*num_rows)));
				spawn_point.transform.position = new_pos;
				spawn_points [i, j] = spawn_point;
			}
		}
	}

	void spawn_row(int wave) {
		for (int i = 0; i < num_cols; i++) {
			spawn_points [wave, i].SetActive(true);
		}
	}

	bool check_row(int wave) {
		int count_correct = 0;
		bool row_correct = false;
		string[] correct_locations = new string[num_cols];
		string[] pressed_colors = new string[num_cols];
		for (int i = 0; i < num_cols; i++) {
			GameObject button = spawn_points[wave, i];
			// Grading locks the row so its colours can no longer change.
			button.GetComponent<MMButtonController>().alive = false;
			string pressed_button = button.GetComponent<Renderer>().material.name;
			// Unity names instanced materials with a space before the "(Instance)" suffix; a name
			// without a space would make IndexOf return -1 and Substring throw.
			pressed_button = pressed_button.Substring(0, pressed_button.IndexOf(" "));
			if (pressed_button == code[i]) {
				// change gold light of that index
				Debug.Log(i);
				button.transform.FindChild("Gold_Light").gameObject.SetActive(true);
				correct_locations[i] = pressed_button;
				count_correct++;
			} else {
				correct_locations[i] = string.Empty;
			}
			pressed_colors[i] = pressed_button;
		}
		// The outer loop does not use check_this_color, so the same white-light pass repeats
		// num_cols times with the same result.
		for (int i = 0; i < num_cols; i ++) {
			string check_this_color = code[i];
			for (int k = 0; k < pressed_colors.Length; k++) {
				if (pressed_colors[k] != correct_locations[k]) {
					//color not in same location
					string color_check = pressed_colors[k];
					int[] search = matches(code, color_check);
					for (int m = 0; m < num_cols; m++) {
						if (search[m] != -1) {
							if (pressed_colors[m] != correct_locations[m]) {
								// color found is not matching
								GameObject button = spawn_points[wave, k];
								button.transform.FindChild("White_Light").gameObject.SetActive(true);
							}
						}
					}
				}
			}
		}

		if (count_correct == num_cols) {
			row_correct = true;
		}
		return row_correct;
	}

	// generates a code that you need to match. Repeated colors are allowed
	void gen_code() {
		for (int i = 0; i < num_cols; i++) {
			// The int Range upper bound is exclusive, so every colour in the list can be drawn.
			int rand = Random.Range(0, list_of_colors.Length);
			code[i] = list_of_colors[rand];
		}
	}
	
	// for each index of array, 1 if it holds the checked value, otherwise -1
	int[] matches(string[] array, string check) {
		// Sized by num_cols, so array must have at most num_cols entries.
		int[] match_flags = new int[num_cols];
		int counter = 0;
		for (int i = 0; i < array.Length; i++) {
			if (array[i] == check) {
				match_flags[counter++] = 1;
			} else {
				match_flags[counter++] = -1;
			}
		}
		return match_flags;
	}

	int contains(string[] array, string check) {
		for (int i = 0; i < array.Length; i++) {
			if (array[i] == check) {
				return i;
			}
		}
		return -1;
	}
}
