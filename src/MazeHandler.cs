using UnityEngine;

/// <summary>
/// Scatters num_spawn_points wall cells at random inside the maze walls, then discards ones too
/// close to another on x.
/// </summary>
public class MazeHandler : MonoBehaviour {
	public int num_spawn_points;
	public float distance_bt_walls_LR;
	public float distance_bt_walls_UD;
	float max_left;
	float max_right;
	float max_back;
	float max_front;

	GameObject maze_origin;
	GameObject[] spawn_array;
	float wall_size_x; // along left/right axis
	float wall_size_z; // along front/back axis

	// Use this for initialization
	void Start () {
		spawn_array = new GameObject[num_spawn_points];
		maze_origin = GameObject.Find ("Maze_Origin");
		// get min and max
		max_left = maze_origin.transform.FindChild ("Left_Wall").transform.localPosition.x;
		max_right = maze_origin.transform.FindChild ("Right_Wall").transform.localPosition.x;
		max_back = maze_origin.transform.FindChild ("Far_Wall").transform.localPosition.z;
		max_front = maze_origin.transform.FindChild ("Start_Wall").transform.localPosition.z;

		// spawn in points
		for (int i = 0; i < num_spawn_points; i++) {
			place_spawn_points(i);
		}

		// get size of a cube wall and eliminate walls that are too close
		if (num_spawn_points > 0) { // if spawn points have been set, without this could go crazy
			get_wall_bounds();
			check_walls();
		}

		// show spawn points
		for (int i = 0; i < num_spawn_points; i++) {
			spawn_array[i].SetActive(true);
		}

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void place_spawn_points(int index) {
		// instantiate each spawn point
		GameObject spawn_point = (GameObject) Instantiate(Resources.Load("Maze_Cell_Spawn_Point"));
		spawn_point.SetActive (false);
		spawn_point.transform.parent = maze_origin.transform;
		// generate position
		float x = Random.Range (max_left + 1, max_right - 1);
		float z = Random.Range (max_front + 1, max_back - 1);
		float origin_x = maze_origin.transform.position.x;
		float origin_y = maze_origin.transform.position.y;
		float origin_z = maze_origin.transform.position.z;
		Vector3 new_pos = new Vector3 (origin_x + x, origin_y, origin_z + z);
		spawn_point.transform.position = new_pos;
		spawn_array [index] = spawn_point;
	}

	void rotate_wall(GameObject spawn_point) {
		// rotate mesh on point
		GameObject cell_wall = spawn_point.transform.FindChild ("Cell_Wall").gameObject;
		cell_wall.transform.Rotate (0, 90, 0);
	}

	void check_walls() {
		// go through all points, is a point contained inside another spot's space?
		GameObject[] good_spawn_array = new GameObject[num_spawn_points];
		int added = 0;
		for (int i = 0; i < spawn_array.Length; i++) {
			//check cur_position against all other points
			bool should_add = true;
			GameObject cur_spot = spawn_array[i];
			for (int j = 0; j < spawn_array.Length; j++) {
				GameObject comparison_spot = spawn_array[j];
				Vector3 cur_position = cur_spot.transform.position;
				Vector3 comparison_position = comparison_spot.transform.position;
				// Only |x| differences are compared; z is read but not used, so points in
				// different rows still reject each other. Both points in a close pair are
				// destroyed, since each rejects the other.
				if (cur_spot != comparison_spot) {
					float cur_x_abs = Mathf.Abs(cur_position.x);
					float cur_z_abs = Mathf.Abs (cur_position.z);
					float comparison_x_abs = Mathf.Abs (comparison_position.x);
					float comparison_z_abs = Mathf.Abs (comparison_position.z);
					if (Mathf.Abs (cur_x_abs - comparison_x_abs) < distance_bt_walls_LR) {
						should_add = false;
						break;
					}
				}
			}
			if (should_add) {
				good_spawn_array[added] = cur_spot;
				added++;
			} else {
				Destroy(cur_spot);
			}
		}
		// num_spawn_points is shrunk so the show loop in Start only touches survivors.
		int new_num_spawn_points = added;
		num_spawn_points = new_num_spawn_points;
		// put all allowed
		GameObject[] fixed_spawn_array = new GameObject[new_num_spawn_points];
		int count = 0;
		for (int i = 0; i < new_num_spawn_points; i++) {
			fixed_spawn_array [i] = good_spawn_array [i];
			count++;
		}
		Debug.Log (count);
		spawn_array = fixed_spawn_array;
	}

	// the wall for maze spawn points must be same size and shape
	void get_wall_bounds() {
		// get first spawn point and get its wall mesh
		GameObject cell_wall = spawn_array [0].transform.FindChild ("Cell_Wall").gameObject; // all walls have same scaling so we can use this
		Renderer rend = cell_wall.GetComponent<Renderer> (); // all walls have same scaling so we can use this
		wall_size_x = rend.bounds.size.x; // x = left/right, z = forward/back
		wall_size_z = rend.bounds.size.z;
	}

}
