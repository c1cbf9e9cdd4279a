/*
 * Puts this object on the player's position every frame, in LateUpdate so the ball has already
 * moved; the rotation is left unchanged.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
    public GameObject player;

	// Use this for initialization
	void Start () {
		
	}

    void LateUpdate()
    {
        transform.position = player.transform.position;

    }
}
