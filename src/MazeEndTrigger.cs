/*
 * When Cubie touches this trigger, it can move again and the shared Slip slide state is cleared.
 */
using UnityEngine;

public class MazeEndTrigger : MonoBehaviour {
	void OnTriggerEnter(Collider other){
		if(other.name.Equals("Cubie")){
			LanveriaMovement.canMove = true;
			Slip.sliding = false;
			Slip.vertical = 0;
			Slip.horizontal = 0;
		}
	}
}
