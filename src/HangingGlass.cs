/*
 * Lowers this object 0.5 units every frame while the scene's "Button" reports pressed. Once
 * released, it raises the object by the same step until it reaches its starting height again.
 * Steps are per frame, not scaled by time.
 */
using UnityEngine;

public class HangingGlass : MonoBehaviour {

	private bool buttonPressed;
	private float startingHeight;
	private ButtonController button;
	// Use this for initialization
	void Start () {
		button = GameObject.Find("Button").GetComponent<ButtonController>();
		buttonPressed = button.pressed; 
		startingHeight = this.gameObject.transform.position.y;
	}
	
	// Update is called once per frame
	void Update () {
		if (button.pressed) {
			Vector3 setNewPosition = this.gameObject.transform.position;
			setNewPosition.y = setNewPosition.y - 0.5f;
			this.gameObject.transform.position = setNewPosition;
		} else {
			// With a fixed 0.5 step, the object can stop up to 0.5 above startingHeight.
			if (this.gameObject.transform.position.y < startingHeight) {
				Vector3 setNewPosition = this.gameObject.transform.position;
				setNewPosition.y = setNewPosition.y + 0.5f;
				this.gameObject.transform.position = setNewPosition;
			}
		}
	}
}
