using UnityEngine;

public class RotatingObstacle : MonoBehaviour {

    float speed;

	// Use this for initialization
	void Start () {
        // The step is taken once from the first frame's deltaTime, so the spin per frame stays
        // fixed from then on and does not follow the frame rate.
        speed = Random.Range(15, 28) * Time.deltaTime;
        // Gives about a 50% chance of spinning the other way.
        if (Random.Range(0, 100) < 50)
        {
            speed *= -1;
        }
	}
	
	// Update is called once per frame
	void Update () {
        transform.Rotate(0,0,speed);
	}
}
