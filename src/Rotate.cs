using UnityEngine;

public class Rotate : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Each press turns 90 degrees about the local Z axis.
		if(Input.GetKeyDown("space")){
			transform.Rotate(0, 0, 90);
		}
	}
}
