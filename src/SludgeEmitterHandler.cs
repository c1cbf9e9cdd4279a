/*
 * Both Unity hooks are empty, so the component adds no behaviour.
 */
using UnityEngine;

public class SludgeEmitterHandler : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
}
