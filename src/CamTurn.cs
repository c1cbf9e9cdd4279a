/*
 * Orbits the camera around the player with the arrow keys at 100 degrees per second. Left and
 * right spin about the empty object's up axis, so the spin follows however that object is turned.
 * Up and down tilt about the camera's own right axis.
 */
using UnityEngine;

public class CamTurn : MonoBehaviour {

    public GameObject player;
    public GameObject empty;
	
	// Update is called once per frame
	void Update () {
        if(Input.GetKey(KeyCode.LeftArrow))
        {
            transform.RotateAround(player.transform.position, empty.transform.up, -100f * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.RotateAround(player.transform.position, empty.transform.up, 100f * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.RotateAround(player.transform.position, transform.right, -100f * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.RotateAround(player.transform.position, transform.right, 100f * Time.deltaTime);
        }
    }
}
