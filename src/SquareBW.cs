/*
 * Writes this square's column and row into Area3Room1's static position when Cubie enters it.
 */
using UnityEngine;
using System;

public class SquareBW : MonoBehaviour {
	private int thisCol, thisRow;

	void OnTriggerEnter(Collider col){
		if(col.name.Equals ("Cubie")){
			Area3Room1.currentCol = thisCol;
			Area3Room1.currentRow = thisRow;
		}
	}

	// Use this for initialization
	void Start () {
		// The row is the last character of this object's name and the column is the last character
		// of its parent's name. So each is one digit: a square ending in 3 under a parent ending
		// in 5 gives row 3, column 5. A non-digit ending makes Int16.Parse throw.
		char rowChar = this.gameObject.name.ToCharArray()[this.gameObject.name.Length-1];
		thisRow = Int16.Parse (rowChar.ToString());

		char colChar = this.gameObject.transform.parent.name.ToCharArray()[this.gameObject.transform.parent.name.Length-1];
		thisCol =Int16.Parse (colChar.ToString());
	}
}
