/*
 * Gives Cubie back its movement and stops any slide, clearing the shared Slip direction.
 */
using UnityEngine;

public class MazeFrontTrigger : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if(other.name.Equals("Cubie")){
			LanveriaMovement.canMove = true;
			Slip.sliding = false;
			Slip.vertical = 0;
			Slip.horizontal = 0;
		}
	}
}
