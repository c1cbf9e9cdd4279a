/*
 * Moves this object back and forth along one world axis around its starting position, and carries
 * Cubie while it is on board. Start records the base position. Update moves by speed × deltaTime
 * in the current direction and turns around once past distanceOneDirection from the base. Entering
 * the trigger parents Cubie to this transform so it rides along; leaving unparents it.
 */
using UnityEngine;

public class MovingPlane : MonoBehaviour {
	/// <summary>
	/// Must be exactly "X", "Y" or "Z"; any other value keeps the object still and logs every
	/// frame.
	/// </summary>
	public string axis = "X";
	public float distanceOneDirection = 4;
    public float speed = 5;

	/// <summary>
	/// Sets which way the object goes first. With distance 4 and speed 5, it takes 0.8 s to reach
	/// base + 4, then 1.6 s to reach base − 4.
	/// </summary>
	public bool startPositiveDirection = false;
	
	private Vector3 basePosition;
	private bool positiveDirection;
	private Vector3 tempPosition;
	private Transform mTransform;

	void Start () {
		basePosition = transform.position;
		positiveDirection = startPositiveDirection;
		tempPosition = new Vector3(0,0,0);

		mTransform = transform;
	}

	void OnTriggerEnter(Collider other) {
		if (other.name.Equals ("Cubie")) {
			// As a child, Cubie inherits the plane's movement without its own script doing
			// anything.
			GameObject.Find ("Cubie").transform.SetParent(transform);
		}
	}
	void OnTriggerExit(Collider other){
		if (other.name.Equals ("Cubie")) {
			GameObject.Find ("Cubie").transform.SetParent(null);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(positiveDirection){
			if(axis.Equals("X")){
				tempPosition = mTransform.position;
				tempPosition.x += Time.deltaTime * speed;
				mTransform.position = tempPosition;
				// The limit is tested after moving, so the turn point can be passed by one frame's
				// step, for example 0.5 units at speed 5 and a 0.1 s frame.
				if(tempPosition.x >= basePosition.x + distanceOneDirection){
					positiveDirection = false;
				}
			} else if (axis.Equals ("Y")){
				tempPosition = mTransform.position;
				tempPosition.y += Time.deltaTime * speed;
				mTransform.position = tempPosition;
				if(tempPosition.y >= basePosition.y + distanceOneDirection){
					positiveDirection = false;
				}
			} else if (axis.Equals ("Z")){
				tempPosition = mTransform.position;
				tempPosition.z += Time.deltaTime * speed;
				mTransform.position = tempPosition;
				if(tempPosition.z >= basePosition.z + distanceOneDirection){
					positiveDirection = false;
				}
			} else {
				Debug.Log ("Error handling message in MovingPlane.");
			}
		} else {
			if(axis.Equals("X")){
				tempPosition = mTransform.position;
				tempPosition.x -= Time.deltaTime * speed;
				mTransform.position = tempPosition;
				if(tempPosition.x <= basePosition.x - distanceOneDirection){
					positiveDirection = true;
				}
			} else if(axis.Equals ("Y")){
				tempPosition = mTransform.position;
				tempPosition.y -= Time.deltaTime * speed;
				mTransform.position = tempPosition;
				if(tempPosition.y <= basePosition.y - distanceOneDirection){
					positiveDirection = true;
				}
			} else if (axis.Equals ("Z")){
				tempPosition = mTransform.position;
				tempPosition.z -= Time.deltaTime * speed;
				mTransform.position = tempPosition;
				if(tempPosition.z <= basePosition.z - distanceOneDirection){
					positiveDirection = true;
				}
			} else {
				Debug.Log ("Error handling message in MovingPlane.");
			}
		}
	}
}
