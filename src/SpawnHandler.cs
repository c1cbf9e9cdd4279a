/*
 * Shows the Cell_Wall child only while the Player-tagged object is within reveal_distance, and
 * hides it otherwise.
 */
using UnityEngine;

public class SpawnHandler : MonoBehaviour {



	public float reveal_distance;

	private GameObject wall;
	private GameObject player;

	void Start () {
		wall = transform.FindChild ("Cell_Wall").gameObject;
		player = GameObject.FindGameObjectWithTag ("Player");
	}

	void Update () {
		// Once the wall is destroyed, for example by a moving sludge brick, Unity's null check
		// skips all later toggling.
		if (wall != null) {
			if (check_if_close (player)) {
				wall.SetActive (true);
			} else {
				wall.SetActive (false);
			}
		}
	}

	private bool check_if_close(GameObject to_check_for) {
		bool has_found = false;
		if (Vector3.Distance (transform.position, to_check_for.transform.position) <= reveal_distance) {
			has_found = true;
		}
		return has_found;
	}

}
