/*
 * Keeps the camera at a fixed world offset from the player, measured at Start.
 */
using UnityEngine;

public class Cam : MonoBehaviour 
{
	public GameObject player;
	private Vector3 offset;

	void Start () 
	{
		offset = transform.position - player.transform.position;
	}
	
	/// <summary>
	/// LateUpdate runs after the player has moved this frame, so the camera follows without lagging
	/// a frame.
	/// </summary>
	void LateUpdate () 
	{
		transform.position = player.transform.position + offset;
	}
}
