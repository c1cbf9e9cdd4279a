/*
 * Sets world gravity with keys: w points it up, s down, a to +x and d to -x.
 */
using UnityEngine;

public class Gravity : MonoBehaviour {

	void Start () 
	{
	}

	// Read every frame, since a key is down only in the frame it is pressed.
	void Update()
	{
		GravControl ();
	}

	void GravControl()
	{
		int caseSwitch = -1;

		// The checks run in order, so a later key in the same frame wins. With w and d pressed
		// together, gravity goes to -x.
		if (Input.GetKeyDown ("w")) 
		{
			caseSwitch = 0;
		}
		if (Input.GetKeyDown ("s")) 
		{
			caseSwitch = 1;
		}
		if (Input.GetKeyDown ("a")) 
		{
			caseSwitch = 2;
		}
		if (Input.GetKeyDown ("d")) 
		{
			caseSwitch = 3;
		}

		// With no key pressed, the current gravity is written back unchanged, z included.
		Vector3 currentGrav = Physics.gravity;

		switch (caseSwitch)
		{
		case 0:
			currentGrav.x = 0;
			currentGrav.y = 9.81f;
			break;
		case 1:
			currentGrav.x = 0;
			currentGrav.y = -9.81f;
			break;
		case 2:
			currentGrav.x = 9.81f;
			currentGrav.y = 0;
			break;
		case 3: 
			currentGrav.x = -9.81f;
			currentGrav.y = 0;
			break;
		default:
			break;
		}
		Physics.gravity = currentGrav;
	}
}
