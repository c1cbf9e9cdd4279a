using UnityEngine;

public class RotatingObstacle : MonoBehaviour {

    float speed;

	// Use this for initialization
	void Start () {
        // Degrees per second.
        speed = Random.Range(15, 28);
        // Gives about a 50% chance of spinning the other way.
        if (Random.Range(0, 100) < 50)
        {
            speed *= -1;
        }
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0,0,speed * Time.deltaTime);
	}
}
