using UnityEngine;

/// <summary>
/// A code-puzzle peg: while the player stands on it and it is alive, each press of key moves to the
/// next material.
/// </summary>
public class MMButtonController : MonoBehaviour {
	public Material[] materials;
	public string key = "t";
	public bool alive = true;

	private Renderer rend;
	private bool on_button;
	private int next_color = 1;
	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
		rend.material = materials[0];
	}
	
	// Update is called once per frame
	void Update () {
		if (alive) {
			if (on_button && Input.GetKeyDown(key)) {
				// Wraps before use; Start shows materials[0], so presses show 1,...,Length-1,0.
				if (next_color == materials.Length) {
					next_color = 0;
				}
				change_color();
				next_color++;
			}
		}

	}
	
	void change_color() {
		rend.material = materials [next_color];
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.CompareTag ("Player")) {
			on_button = true;
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.CompareTag ("Player")) {
			on_button = false;
		}
	}
}
