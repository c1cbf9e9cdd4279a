/*
 * Asks Unity to destroy this object life seconds later, and repeats the request every frame.
 */
using UnityEngine;

public class ResultGas : MonoBehaviour {

	public float life;

	void Start () {
	
	}
	
	void Update () {
		Destroy (gameObject, life);
	}
}
