/*
 * Builds a random grid maze when the scene starts. Start picks a square size and lays a hidden
 * spawn-point prefab on each cell from row 1 up. It then rotates each cell's wall by chance,
 * scales and shifts the wall to fit the cell, and either shows the wall, replaces the cell with a
 * Sphere_Wizard enemy, or leaves it hidden. rand_calc supplies all three dice rolls. size_wall and
 * shift_spawn read the wall's current angle, so they must run after the rotation step.
 */
using UnityEngine;

public class MazeHandler2 : MonoBehaviour {
	public int num_rows;
	public int num_cols;
	public int rot_likelihood; // likelihood on a scale of 100 of rotating
	/// <summary>
	/// Same 1 to 100 scale. The enemy roll happens only when the wall roll fails: wall 50 and enemy
	/// 50 give about a quarter of cells an enemy.
	/// </summary>
	public int spawn_likelihood_wall;
	public int spawn_likelihood_enemy;
	int num_spawn_points;

	Vector3 left_wall_pos;
	Vector3 bottom_wall_pos;
	float max_left;
	float max_right;
	float max_back;
	float max_front;
	float LR_distance;
	float BT_distance;

	GameObject maze_origin;
	GameObject[,] spawn_array;
	GameObject[] enemy_array;
	int num_enemies;
	float wall_size_x; // along left/right axis
	float wall_size_z; // along front/back axis

	// Use this for initialization
	void Start () {
		// Integer Range excludes the top, so the size is 10 to 39; it overrides the inspector row
		// and column counts.
		int rand_num = Random.Range(10, 40);
		num_rows = rand_num;
		num_cols = rand_num;

		spawn_array = new GameObject[num_rows, num_cols];
		enemy_array = new GameObject[num_rows * num_cols];
		num_enemies = 0;
		maze_origin = GameObject.Find ("Maze_Origin");
		left_wall_pos = maze_origin.transform.FindChild ("Left_Wall").transform.position;
		bottom_wall_pos = maze_origin.transform.FindChild ("Start_Wall").transform.position;
		LR_distance = Mathf.Abs(Vector3.Distance(maze_origin.transform.FindChild ("Left_Wall").transform.localPosition, maze_origin.transform.FindChild ("Right_Wall").transform.localPosition));
		BT_distance = Mathf.Abs(Vector3.Distance(maze_origin.transform.FindChild ("Start_Wall").transform.localPosition, maze_origin.transform.FindChild ("Far_Wall").transform.localPosition));
		// spawn in points array
		num_spawn_points = num_rows * num_cols;
		// Both loops start at row 1, so row 0 stays null and is never read.
		for (int i = 1; i < num_rows; i++) {
			for (int j = 0; j < num_cols; j++) {
				gen_spawn_array(i, j);
			}
		}
		for (int i = 1; i < num_rows; i++) {
			for (int j = 0; j < num_cols; j++) {
				GameObject curr_spot = spawn_array[i, j];
				// rotate if likelihood is set
				if (rand_calc(rot_likelihood) || j == 0) {
					curr_spot.transform.FindChild("Cell_Wall").Rotate(0, 90, 0);
				}

				// resize wall according to built in rotation
				size_wall(curr_spot);

				// shift based on rotation
				shift_spawn(curr_spot);

				// decide between wall and enemy
				if (rand_calc(spawn_likelihood_wall)) {
					curr_spot.SetActive (true);
				} else if (rand_calc(spawn_likelihood_enemy)) {
					// spawn_enemy destroys curr_spot, so this must stay the last use of it in the
					// iteration.
					spawn_enemy(curr_spot);
					num_enemies++;
				}


			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void gen_spawn_array(int row, int col) {
		// instantiate each spawn point
		GameObject spawn_point = (GameObject) Instantiate(Resources.Load("Maze_Cell_Spawn_Point"));
		spawn_point.SetActive (false);
		spawn_point.transform.parent = maze_origin.transform;
		// generate position
		float x_add = (LR_distance / num_cols) * col;
		float z_add = (BT_distance / num_rows) * row;
		float origin_x = left_wall_pos.x;
		float origin_y = maze_origin.transform.position.y;
		float origin_z = bottom_wall_pos.z;
		Vector3 new_pos = new Vector3 (origin_x + x_add, origin_y, origin_z + z_add);
		spawn_point.transform.position = new_pos;
		spawn_array [row, col] = spawn_point;
	}
	
	void rotate_wall(GameObject spawn_point) {
		// rotate mesh on point
		GameObject cell_wall = spawn_point.transform.FindChild ("Cell_Wall").gameObject;
		cell_wall.transform.Rotate (0, 90, 0);
	}

	void size_wall(GameObject spawn_point) {
		GameObject cell_wall = spawn_point.transform.FindChild ("Cell_Wall").gameObject;
		// eulerAngles.y is in 0 to 360, so a single 90 degree turn reads close to 90.
		float angle = cell_wall.transform.eulerAngles.y;
		if (angle >= 85 && angle <= 95) {
			// The 85-95 window allows float error around a 90 degree turn; rotated walls span one
			// column width, others one row depth.
			cell_wall.transform.localScale = new Vector3(cell_wall.transform.localScale.x, cell_wall.transform.localScale.y, LR_distance/num_cols);
		} else {
			cell_wall.transform.localScale = new Vector3(cell_wall.transform.localScale.x, cell_wall.transform.localScale.y, BT_distance/num_rows);
		}
	}

	void shift_spawn(GameObject spawn_point) {
		//get rotation
		float angle = spawn_point.transform.FindChild ("Cell_Wall").eulerAngles.y;
		// add appropriate amount to get in middle
		if (angle >= 85 && angle <= 95) {
			// A rotated wall moves half a column along x; any other wall moves half a row along z,
			// toward the middle of its cell edge.
			spawn_point.transform.position = new Vector3(spawn_point.transform.position.x + (LR_distance / num_cols)/2f,
			                                             spawn_point.transform.position.y,
			                                             spawn_point.transform.position.z);
		} else {
			spawn_point.transform.position = new Vector3(spawn_point.transform.position.x, spawn_point.transform.position.y, 
			                                             spawn_point.transform.position.z + (BT_distance / num_rows)/2f);
		}
	}

	void spawn_enemy(GameObject spawn_point) {
		GameObject new_enemy = (GameObject) Instantiate(Resources.Load("Sphere_Wizard"));
		// Kept inactive until its level is set, then enabled with that level already in place.
		new_enemy.SetActive (false);
		new_enemy.transform.position = spawn_point.transform.position;
		Destroy (spawn_point);
		// Draws 1 to 99; 85 to 99 is 15 of 99 values, so about 15% of enemies are level 2.
		int level = Random.Range (1, 100);
		if (level >= 85) {
			level = 2;
		} else {
			level = 1;
		}
		new_enemy.gameObject.GetComponent<WizardEnemy> ().level = level;
		new_enemy.SetActive (true);
	}

	// input likelihood of spawning on 100 scale
	bool rand_calc(float likelihood) {
		bool result = false;
		// Integer arguments draw 1 to 99. A likelihood of 0 never passes, 99 or more always
		// passes, and 50 passes on 50 of 99 values.
		float chance = Random.Range (1, 100);
		if (chance <= likelihood) {
			result = true;
		}
		return result;
	}

}
