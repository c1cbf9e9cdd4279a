/*
 * Adds no behaviour: both Unity callbacks are empty.
 */
using UnityEngine;

public class EntityFactory : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
