using UnityEngine;

/// <summary>
/// Put on a falling cube: touching water swaps it for a steam effect one unit lower.
/// </summary>
public class FireParticles : MonoBehaviour {

	float timeReference;
	GameObject steam;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.CompareTag ("Water")) {
			steam = (GameObject) Instantiate(Resources.Load("Steam"));
			steam.transform.position = this.gameObject.transform.position;
			Vector3 new_pos = steam.transform.position;
			new_pos.y = new_pos.y - 1;
			steam.transform.position = new_pos;
			steam.SetActive(true);
			timeReference = Time.timeSinceLevelLoad;
			Destroy (this.gameObject);
			// Only cubes named Fire_Cube count toward the spawner's limit, so other burning
			// objects leave its count alone.
			if (this.gameObject.name == "Fire_Cube") {
				GameObject.Find("Fire_Cube_Origin").GetComponent<FireCubeSpawn>().num_cubes--;
			}
			// if object is not pool_base, disable it 
			if (other.gameObject.name != "Pool_Water") {
				other.gameObject.SetActive(false);
			}
		}
	}
}
