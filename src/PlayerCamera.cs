/*
 * Keeps a chase camera behind the player, points a spotlight at the player in the current wall
 * color, and handles obstacles the player has passed. Once an obstacle falls behind a z cutoff, it
 * is taken off the track script's obstacle list and recorded with a timestamp. It then shrinks by
 * 10% every frame until it is destroyed. init may be called by other scripts before Awake, so it
 * runs only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/** 
 * Description:
 *   Follows the player, aims the spotlight and shrinks passed obstacles
 */
public class PlayerCamera : MonoBehaviour
{
	public float distanceAway;
	public float distanceUp;

	private Transform playerSpotlightTransform;
	private Light playerSpotlight;
	
	private Transform player;
	private racetrack_generator raceTrackScript;
	/// <summary>
	/// Obstacles already passed, mapped to the time they started shrinking.
	/// </summary>
	private Dictionary<GameObject, DateTime> shrinkingObstacles;
	private bool initialized = false;

	private void Awake() 
	{
		init();
	}
	
	public void init()
	{
		if (!initialized) // only initialize once
		{
			initialized = true;
			shrinkingObstacles = new Dictionary<GameObject, DateTime>();
			player = GameObject.FindGameObjectWithTag("Player").transform;
			raceTrackScript = GameObject.Find("raceTrack").GetComponent<racetrack_generator>();
			// The track script is initialized here, because its radius and wall width are needed
			// immediately below.
			raceTrackScript.init();
		
			playerSpotlightTransform = transform.GetChild(0);
			// Places the spotlight (the first child) below the track's center by the radius minus
			// half the wall width, and in front of the camera by half of distanceAway plus half
			// the widths of the player and the camera.
			playerSpotlightTransform.transform.position = new Vector3(0f, raceTrackScript.getWallWidth() / 2 - raceTrackScript.TrackRadius() , distanceAway * 0.5f + player.localScale.x / 2 + transform.localScale.x / 2);
			playerSpotlight = playerSpotlightTransform.GetComponent<Light>();
			playerSpotlight.spotAngle = 179f;
			playerSpotlight.intensity = 8f;
			// Range is 1.5 times the wall width, so the light reaches across the track.
			playerSpotlight.range = raceTrackScript.getWallWidth() * 1.5f;
		}
	}

	private void handlePlayerSpotlight() // handle spotlight looking at player
	{
		playerSpotlight.color = raceTrackScript.getCurrWallEmissiveColor();
		playerSpotlightTransform.LookAt(player);
	}

	private void Update()
	{
		cameraMovement();
		handlePlayerSpotlight();
		preventObstacleCameraOcclusion();
	}

	private void cameraMovement()
	{
		GameObject currRaceSegment = raceTrackScript.getCurrRacetrack();
		// The direction from the player toward the current segment's center line, taken at the
		// player's own z so it has no forward part.
		Vector3 dirFromRaceSegment = new Vector3(currRaceSegment.transform.position.x, currRaceSegment.transform.position.y, player.transform.position.z) - player.transform.position;
		dirFromRaceSegment = Vector3.Normalize(dirFromRaceSegment);
		// The camera sits distanceUp away from the axis on the far side of the player and
		// distanceAway behind in z. For example, with the player below the axis and distanceUp 3,
		// the camera sits 3 units further below.
		Vector3 position = player.transform.position - dirFromRaceSegment * distanceUp + new Vector3(0, 0, -distanceAway); // calc position
		transform.position = position; // update position
		transform.LookAt(player);
	}

	private void preventObstacleCameraOcclusion()
	{
		List<GameObject> currObstacles = raceTrackScript.getObstacles();
		if (currObstacles != null && currObstacles.Count > 0)
		{
			// flow of code for a given frame:
			// move obstacle out of game-logic queue into our queue (meaning we've seen it)
			// start decaying old obstacles
			// if list is not empty && the 1st GO in the list is correct (not null) && past a specified z-position
			float cutoffZ = player.transform.position.z - player.transform.localScale.z - distanceAway * 0.1f; 
			// The list is checked from the front only, so a null first entry or an obstacle not
			// yet passed stops the loop for this frame.
			while (currObstacles.Count > 0 && currObstacles[0] != null && currObstacles[0].transform.position.z < cutoffZ)
			{
				GameObject obsToShrink = currObstacles[0];
				currObstacles.RemoveAt(0);
				// Dictionary.Add throws if the same obstacle is added twice.
				shrinkingObstacles.Add(obsToShrink, DateTime.Now);
			}
		}

		shrinkOldObstacles(); // shrink proccess
	}

	private void shrinkOldObstacles()
	{
		// Works on a copy of the keys, because removing from the dictionary while enumerating it
		// would throw.
		List<GameObject> obstacleKeys = new List<GameObject>(shrinkingObstacles.Keys);
		foreach (GameObject obstacle in obstacleKeys)
		{
			if (obstacle != null)
			{
				Vector3 scale = obstacle.transform.localScale;
				// Scale falls to 0.9 of its value every frame, so at 60 fps an obstacle is under
				// 1% of its size within one second.
				scale *= 0.9f;
				obstacle.transform.localScale = scale;
				// TimeSpan.Seconds is the whole-second part of the span, so an obstacle is
				// destroyed once 4 s have passed (for example, at 4.2 s it reads 4).
				if ((DateTime.Now - shrinkingObstacles[obstacle]).Seconds > 3)
				{
					shrinkingObstacles.Remove(obstacle);
					Destroy(obstacle);
				}
			}
		}
	}
} // end class
