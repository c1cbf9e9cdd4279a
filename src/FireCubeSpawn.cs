/*
 * Drops fire cube prefabs at random points over the pool's water during a timed window. Start
 * finds the water and origin objects and leaves the window closed. Update opens the window when
 * activate is set, which MasterMind does on a wrong row. While the window is open and num_cubes is
 * below max_num_cubes, Update spawns one cube every time_for_spawn seconds. spawn_cube stores each
 * cube at index num_cubes and parents it under Fire_Cube_Origin. num_cubes is public and shared:
 * FireParticles lowers it when a cube hits water.
 */
using UnityEngine;

public class FireCubeSpawn : MonoBehaviour {
	public float time_for_spawn = 0.2f;
	public float drop_height;
	public float drop_duration = 5f;
	public int max_num_cubes;
	public int num_cubes;
	public bool activate;

	int delete_index;
	float max_x;
	float max_z;
	GameObject pool_base;
	GameObject fire_origin;
	GameObject[] fire_cubes;
	float time_reference_destroy;
	float time_reference_spawn;
	float time_start;
	float kill_height;

	// Use this for initialization
	void Start () {
		// Sized by max_num_cubes; spawn_cube writes at index num_cubes, which Update keeps below
		// max_num_cubes before each call.
		fire_cubes = new GameObject[max_num_cubes];
		pool_base = GameObject.Find ("Pool").transform.FindChild ("Pool_Water").gameObject;
		fire_origin = GameObject.Find ("Fire_Cube_Origin");
		max_x = pool_base.GetComponent<Renderer> ().bounds.size.x;
		max_z = pool_base.GetComponent<Renderer> ().bounds.size.z;
		time_reference_destroy = Time.timeSinceLevelLoad;
		time_reference_spawn = Time.timeSinceLevelLoad;
		kill_height = pool_base.transform.position.y;
		// The drop window starts closed; only activate opens it.
		time_start = Time.timeSinceLevelLoad - drop_duration;
	}

	// Update is called once per frame
	void Update () {
		if (activate) {
			activate = false;
			// Opens a window of drop_duration seconds from now; setting activate again mid-window
			// restarts it.
			time_start = Time.timeSinceLevelLoad;
		}
		// Example: drop_duration 5 and time_for_spawn 0.2 give at most about 25 spawns per window,
		// since each gap must strictly exceed 0.2 s. max_num_cubes also caps the count.
		if (Time.timeSinceLevelLoad - time_start < drop_duration) {
			if (num_cubes < max_num_cubes) {
				if (Time.timeSinceLevelLoad - time_reference_spawn > time_for_spawn && num_cubes < max_num_cubes) {
					spawn_cube ();
					// Incremented only after spawn_cube, because spawn_cube uses the current count
					// as the array slot.
					num_cubes++;
					time_reference_spawn = Time.timeSinceLevelLoad;
				}
			}
		}
	}

	void spawn_cube() {
		GameObject fire_cube = (GameObject)Instantiate (Resources.Load ("Fire_Cube"));
		fire_cube.name = "Fire_Cube";
		int wave = calc_wave ();
		fire_cube.transform.position = find_cube_position (wave);
		fire_cubes [num_cubes] = fire_cube;
		fire_cube.transform.parent = fire_origin.transform;
		fire_cube.SetActive (true);

	}

	Vector3 find_cube_position(int wave) {
		Renderer rend = pool_base.GetComponent<Renderer> ();
		Vector3 center = rend.bounds.center;
		Vector3 extent = rend.bounds.extents;
		// x and z are uniform over the water renderer's world bounds; y is the absolute
		// drop_height, not an offset from the pool.
		Vector3 wave_cube_pos = new Vector3 (Random.Range (center.x - extent.x, center.x + extent.x), drop_height, Random.Range (center.z - extent.z, center.z + extent.z));

		return wave_cube_pos;
	}

	/// <summary>
	/// Splits cubes into thirds by num_cubes - 1, read before the increment. For max_num_cubes 9:
	/// current -1..2 gives 0, 3..5 gives 1, and 6 and up gives 2.
	/// </summary>
	int calc_wave() {
		int wave = 0;
		int current = num_cubes - 1;
		if (current <= max_num_cubes/3 - 1) {
			wave = 0;
		} else if (current >= max_num_cubes/3 && current <= (max_num_cubes*2/3) - 1) {
			wave = 1;
		} else {
			wave = 2;
		}
		return wave;
	}

	void delete_all_cubes() {
		for (int i = 0; i < fire_cubes.Length; i++) {
			GameObject cube = fire_cubes [i];
			// Unity's bool conversion treats empty and already destroyed slots as false.
			if (cube) {
				Destroy (cube);
			}
		}
	}

	Vector3 fix_position(Vector3 current_position) {
		Vector3 fixed_pos;
		// Reads the two most recent slots, so it needs num_cubes of at least 2.
		Vector3 previous_position = fire_cubes [num_cubes - 2].transform.position;
		GameObject cur_cube = fire_cubes [num_cubes - 1];
		Vector3 cur_size = cur_cube.GetComponent<Renderer> ().bounds.size;
		float max_x_offset = max_x/10f + cur_size.x;
		float max_z_offset = max_z/10f + cur_size.z;
		Debug.Log ("SIZE X " + cur_size.x); Debug.Log(max_x); Debug.Log ("X max " + max_x_offset); Debug.Log ("previous " + previous_position.x);
		float x_check;
		float z_check;
		if (previous_position.x + max_x_offset < max_x) {
			x_check = previous_position.x + max_x_offset;
		} else {
			x_check = previous_position.x - max_x_offset;
		}
		if (previous_position.z + max_z_offset < max_z) {
			z_check = previous_position.z + max_z_offset;
		} else {
			z_check = previous_position.z - max_z_offset;
		}
		// An even count moves the cube along z from the previous one; an odd count moves it along
		// x. Each step is a tenth of the pool size plus the cube size, and it reverses when it
		// would pass max_x or max_z.
		if (num_cubes % 2 == 0) {
			fixed_pos = new Vector3(previous_position.x, previous_position.y, z_check);
		} else {
			fixed_pos = new Vector3(x_check, previous_position.y, previous_position.z);
		}
		return fixed_pos;
	}
}
