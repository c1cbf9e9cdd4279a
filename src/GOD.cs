/*
 * Pressing B reverses world gravity and turns this object 180 degrees about z; pressing B again
 * undoes both.
 */
using UnityEngine;

public class GOD : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("b"))
        {
            Physics.gravity = -Physics.gravity;
            transform.Rotate(0f, 0f, 180f);
        }
	}
}
