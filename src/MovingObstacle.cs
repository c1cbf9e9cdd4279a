/*
 * Slides an obstacle back and forth along its own right axis across the track, turning back
 * whenever it gets farther from the track's midpoint than the track radius plus its own height.
 */
using UnityEngine;

/**
 * Description:
 *   Logic for moving obstacles (back and forth across the track)
 */
public class MovingObstacle : MonoBehaviour
{
	private float speed; // meters/meters per seconds
	private racetrack_generator racetrackScript;
	private bool movingForward = false;

	// Use this for initialization
	void Start ()
	{
		racetrackScript = GameObject.Find("raceTrack").GetComponent<racetrack_generator>();
		racetrackScript.init();
		// The integer overload excludes the upper bound, so the base speed is 5, 6 or 7.
		speed = Random.Range(5, 8);
		// About half of the obstacles start with a negative speed, which reverses which way
		// movingForward sends them.
		speed *= (Random.Range(0, 100) < 50 ? -1 : 1);
		// A random z tilt from 0 to 179 degrees, so each obstacle crosses the track along a
		// different line.
		Vector3 eulerRotation = new Vector3(0, 0, Random.Range(0, 180));
		transform.rotation = Quaternion.Euler(eulerRotation);
	}
	
	// Update is called once per frame
	void Update ()
	{
		float wallRadius = racetrackScript.TrackRadius() + transform.localScale.y;
		// Past the wall radius, the direction flips. The obstacle is still outside on the frame of
		// the flip, so it moves back inside on the next step.
		if (Vector3.Distance(transform.position, racetrackScript.TrackMidpoint(transform.position)) > wallRadius)
		{
			movingForward = !movingForward;
		}

		int directionIndex = movingForward ? 1 : -1;
		transform.position += transform.right * speed * directionIndex * Time.deltaTime;
	}
}
