/*
 * Respawns Cubie when it enters this fall trigger, at a static basePosition that rooms overwrite.
 * Escape destroys the BGM object and loads HomeBase.
 */
using UnityEngine;

public class Catcher : MonoBehaviour {

	public static Vector3 basePosition;

	public void Start()
	{
		GameObject cubie = GameObject.Find ("Cubie");
		// The default respawn is Cubie's starting spot; room scripts overwrite this static value
		// later.
		basePosition = cubie.transform.position;
	}

	public void Update()
	{
		if (Input.GetKey ("escape") && Application.loadedLevelName != "HomeBase") {
			GameObject goAudio = GameObject.Find("BGM");
			Destroy(goAudio);
			Application.LoadLevel("HomeBase");
		}
	}

	void OnTriggerEnter(Collider other)
	{
		Debug.Log("Something fell down!: col = " + other.name);
		if(other.name.Equals("Cubie"))
		{
			GameObject cubie = GameObject.Find ("Cubie");
			cubie.transform.position = basePosition;
			// Rotation is reset as well as position, facing 90 degrees about y, with the camera
			// tilted 25 degrees down.
			cubie.transform.localRotation = Quaternion.Euler (new Vector3(0, 90, 0));
			Camera.main.transform.localRotation = Quaternion.Euler (new Vector3(25, 0, 0));
		}
	}
}
