using UnityEngine;

public class SquareSudoku : MonoBehaviour {
	public bool isEditable;

	// Tells Area3Room2 which cell Cubie stands on.
	void OnTriggerEnter(Collider col){
		if(col.name.Equals ("Cubie")){
			Area3Room2.currentPiece = this.gameObject;
		}
	}
}
