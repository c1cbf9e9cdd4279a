/*
 * Turns this object about its local z axis at a steady 15 degrees per second in the negative
 * direction.
 */
using UnityEngine;

public class Platform : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(new Vector3(0f, 0f, 15f) * -Time.deltaTime);

    }
}
