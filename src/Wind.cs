/*
 * Spins three objects about their x axes at different rates and pushes the player toward -x while
 * the player is inside a band of z values.
 */
using UnityEngine;

public class Wind : MonoBehaviour {

    public GameObject w1;
    public GameObject w2;
    public GameObject w3;
    public GameObject player;
    public Rigidbody rb;

    private Vector3 wind;
    // Use this for initialization
    void Start () {
        // Replaces any Rigidbody assigned in the Inspector with the player's own.
        rb = player.GetComponent<Rigidbody>();
        wind = new Vector3(-200f, 0f, 0f);
	}

    // Update is called once per frame
    void Update() {

        w1.transform.Rotate(new Vector3(125f, 0f, 0f) * -Time.deltaTime);
        w2.transform.Rotate(new Vector3(155f, 0f, 0f) * Time.deltaTime);
        w3.transform.Rotate(new Vector3(75f, 0f, 0f) * -Time.deltaTime);

        // The two bands overlap. Between z -180 and -220 both pushes apply, giving three times the
        // base wind (-600 × deltaTime on x). Outside -150 to -250 there is no wind.
        if (player.transform.position.z < -150f && player.transform.position.z > -250f)
        {
            rb.AddForce(wind * Time.deltaTime);
        }
        if (player.transform.position.z < -180f && player.transform.position.z > -220f)
        {
            rb.AddForce(2 * wind * Time.deltaTime);
        }
    }
}
