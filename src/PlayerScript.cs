/*
 * Drives the rolling ball. WASD adds torque and force along the camera's axes, and Space jumps
 * against whichever way gravity currently pulls. Trigger contacts set the grounded flag, collect
 * pick-ups and gems, and switch world gravity. Each LateUpdate reads the gem count to move the
 * respawn point, open walls and play checkpoint sounds, and it resets the ball when it leaves the
 * play box. gravMode, Physics.gravity and the god object's rotation are always set together,
 * because jumps read gravMode while god's rotation is set from rotat.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {
    public Text countText;
    public Text powerText;
    public Text cpText;
    Rigidbody rb;
    /// <summary>
    /// Multiplied by Time.deltaTime and applied as a velocity change, so the jump strength depends
    /// on the frame length. For example, if jump were 300, a 1/60 s frame would add 5 units/s.
    /// </summary>
    public int jump;
    public GameObject cam;
    public GameObject god;
    public GameObject movement;
    public GameObject pill;
    public GameObject wall1;
    public GameObject wall2;
    public GameObject wall3;
    public GameObject wall4;
    public GameObject wall5;
    public AudioSource checkpoint;
    /// <summary>
    /// Filled in Start from this object's AudioSource components, which must be in a fixed order.
    /// </summary>
    AudioSource[] audioArray;
    AudioSource death;
    AudioSource gravity;
    AudioSource pickUp;
    AudioSource powerUp;
    /// <summary>
    /// True once Space has been released after a double jump, so holding Space cannot chain jumps.
    /// </summary>
    bool spaceIsUp;
    Vector3 respawn;
    float tspeed;
    float pspeed;
    bool isGrounded;
    bool hasJump;
    int jumpCount;
    bool hasDouble;
    bool hasBoost;
    bool rflag1;
    /// <summary>
    /// Set when Space is released after a ground jump; the double jump requires it, so the second
    /// jump needs a separate key press.
    /// </summary>
    bool hasJumped;
    /// <summary>
    /// Each checkpoint condition stays true for many frames, so these flags keep each checkpoint
    /// sound to one play.
    /// </summary>
    bool played1;
    bool played2;
    bool played3;
    bool played4;
    bool played5;

    int gravMode; // 0-down, 1-left, 2-up, 3-right, 4-back, 5-forward
    /// <summary>
    /// Gems collected so far; raised only in OnTriggerEnter.
    /// </summary>
    int gCount;
    public Quaternion rotat;
    public bool cp;
    /// <summary>
    /// Target number shown after the slash; raised at each checkpoint.
    /// </summary>
    int gemMaxCount;

    private void cp1()
    {
    }

	// Use this for initialization
	void Start () {
        cp = false;
        gemMaxCount = 1;
        // Shown only until the first LateUpdate replaces it with the "Gem Count" text.
        countText.text = "Count: " + gCount.ToString() + "/" + gemMaxCount.ToString();
        // Needs at least five AudioSources in this order: checkpoint, pick-up, gravity, power-up,
        // death. With fewer, the indexing below throws. This also replaces whatever was assigned
        // to the public checkpoint field.
        audioArray = GetComponents<AudioSource>();
        checkpoint = audioArray[0];
        pickUp = audioArray[1];
        gravity = audioArray[2];
        powerUp = audioArray[3];
        death = audioArray[4];
        played1 = false;
        played2 = false;
        played3 = false;
        played4 = false;
        played5 = false;
        rotat = Quaternion.Euler(0f, 11f, 0f);
        rb = GetComponent<Rigidbody>();
        // Raised so the torque from the movement keys can keep spinning the ball faster.
        rb.maxAngularVelocity = 70f;
        // tspeed scales the rolling torque and pspeed the direct push; both are multiplied by the
        // frame time.
        tspeed = 300f;
        pspeed = 100f;
        gravMode = 0;
        hasBoost = true;
        hasJump = false;
        rflag1 = true;
        hasDouble = false;
        spaceIsUp = true;
        hasJumped = false;
        jumpCount = 0;
        gCount = 0;
        respawn = new Vector3(0.0f, 5.0f, 0.0f);
    }

    void LateUpdate()
    {
        countText.text = "Gem Count: " + gCount.ToString() + "/" + gemMaxCount.ToString();
        // Leaving this box (for example y below -100 or z past -700) counts as a fall. The ball is
        // stopped and moved to respawn, and gravity goes back to downward with mode 0, so the next
        // jump goes up again.
        if (rb.position.y < -100f || rb.position.y > 400f ||
            rb.position.x < -150f || rb.position.z > 100f || rb.position.z < -700f || rb.position.x > 100f)
        {
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            transform.position = respawn;
            death.Play();
            rotat = Quaternion.Euler(0f, 0f, 0f);
            Physics.gravity = new Vector3(0f, -9.8f, 0f);
            god.transform.rotation = rotat;
            gravMode = 0;
        }

        //checkpoints
        if (gCount == 18)
        {
            respawn = new Vector3(0.0f, 5.0f, 0.0f);
            wall1.SetActive(false);
            if (!played1)
            {
                checkpoint.Play();
                played1 = true;
            }
            rb.velocity = Vector3.zero;
            rb.angularVelocity = Vector3.zero;
            transform.position = respawn;
            death.Play();
            rotat = Quaternion.Euler(0f, 0f, 0f);
            Physics.gravity = new Vector3(0f, -9.8f, 0f);
            god.transform.rotation = rotat;
            gravMode = 0;
            countText.text = "Thanks For Playing!";
            Application.LoadLevel("Ending");
        }

        // Checkpoints trigger on exact counts of 1, 5, 9, 13 and 17. Each one moves respawn
        // further along negative z, opens the next wall and raises the target; after the fifth
        // gem, for example, the display reads 5/9. These blocks run every frame while the count
        // matches.
        if (gCount == 1)
        {
            cp1();
            gemMaxCount = 5;
            respawn = new Vector3(0.0f, 5.0f, -50.0f);
            wall1.SetActive(false);
            if (!played1)
            {
                checkpoint.Play();
                played1 = true;
            }
        }

        if (gCount == 5)
        {
            cp1();
            gemMaxCount = 9;
            respawn = new Vector3(0.0f, 5.0f, -130.0f);
            wall2.SetActive(false);
            if (!played2)
            {
                checkpoint.Play();
                played2 = true;
            }
        }

        if (gCount == 9)
        {
            cp1();
            respawn = new Vector3(0.0f, 5.0f, -320.0f);
            gemMaxCount = 13;
            wall3.SetActive(false);
            if (!played3)
            {
                checkpoint.Play();
                played3 = true;
            }
        }

        if (gCount == 13)
        {
            cp1();
            respawn = new Vector3(7.0f, 37.0f, -445.0f);
            gemMaxCount = 17;
            wall4.SetActive(false);
            if (!played4)
            {
                checkpoint.Play();
                played4 = true;
            }
        }

        if (gCount == 17)
        {
            cp1();
            // Overwrites the "Gem Count" text set at the top of this method for as long as the
            // count is 17.
            countText.text = "Collect Final Gem!";
            respawn = new Vector3(42.0f, 67.0f, -500.0f);
            wall5.SetActive(false);
            if (!played5)
            {
                checkpoint.Play();
                played5 = true;
            }
        }


        //Basic Movement = WASD
        if (Input.GetKey("w"))
        {
            rb.AddTorque(cam.transform.right * tspeed * Time.deltaTime);
            rb.AddForce(cam.transform.forward * pspeed * Time.deltaTime);
        }
        if (Input.GetKey("s"))
        {
            rb.AddTorque(-cam.transform.right * tspeed * Time.deltaTime);
            rb.AddForce(-cam.transform.forward * pspeed * Time.deltaTime);
        }
        if (Input.GetKey("a"))
        {
            rb.AddTorque(cam.transform.forward * tspeed * Time.deltaTime);
            rb.AddForce(-cam.transform.right * pspeed * Time.deltaTime);
        }
        if (Input.GetKey("d"))
        {
            rb.AddTorque(-cam.transform.forward * tspeed * Time.deltaTime);
            rb.AddForce(cam.transform.right * pspeed * Time.deltaTime);
        }
        if (Input.GetKey("escape"))
        {
            // Escape leaves for the HomeBase scene straight away.
            Application.LoadLevel("HomeBase");
        }


        //Jump Function- gravity dependent
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            hasJumped = false;
            if(gravMode == 0)
            {
                rb.AddForce(0, Time.deltaTime * jump, 0, ForceMode.VelocityChange);
            }
            if(gravMode == 1)
            {
                rb.AddForce(Time.deltaTime * jump, 0, 0, ForceMode.VelocityChange);
            }
            if(gravMode == 2)
            {
                rb.AddForce(0, -Time.deltaTime * jump, 0, ForceMode.VelocityChange);
            }
            if (gravMode == 3)
            {
                rb.AddForce(-Time.deltaTime * jump, 0, 0, ForceMode.VelocityChange);
            }
            if (gravMode == 4)
            {
                rb.AddForce(0, 0, -Time.deltaTime * jump, ForceMode.VelocityChange);
            }
            if (gravMode == 5)
            {
                rb.AddForce(0, 0, Time.deltaTime * jump, ForceMode.VelocityChange);
            }
            // Stays false until the next floor trigger entry, so a second press in the air falls
            // through to the double-jump check.
            isGrounded = false;
        }
        if(Input.GetKeyUp(KeyCode.Space))
        {
            hasJumped = true;
        }
        // A double jump needs the power-up (hasJump is granted on each floor entry once hasDouble
        // is set), a Space release since the ground jump, and spaceIsUp. The ground jump above
        // clears hasJumped first, so a single press on the ground cannot fire both jumps.
        if (Input.GetKeyDown(KeyCode.Space) && hasJump && hasJumped && spaceIsUp)
        {
            if (gravMode == 0)
            {
                rb.AddForce(0, Time.deltaTime * jump, 0, ForceMode.VelocityChange);
            }
            if (gravMode == 1)
            {
                rb.AddForce(Time.deltaTime * jump, 0, 0, ForceMode.VelocityChange);
            }
            if (gravMode == 2)
            {
                rb.AddForce(0, -Time.deltaTime * jump, 0, ForceMode.VelocityChange);
            }
            if (gravMode == 3)
            {
                rb.AddForce(-Time.deltaTime * jump, 0, 0, ForceMode.VelocityChange);
            }
            if (gravMode == 4)
            {
                rb.AddForce(0, 0, -Time.deltaTime * jump, ForceMode.VelocityChange);
            }
            if (gravMode == 5)
            {
                rb.AddForce(0, 0, Time.deltaTime * jump, ForceMode.VelocityChange);
            }
            // Clearing all three flags allows one double jump per landing.
            hasJumped = false;
            hasJump = false;
            spaceIsUp = false;
        }
        // Re-arms spaceIsUp on release; the double jump still waits for the next floor entry to
        // restore hasJump.
        if (Input.GetKeyUp(KeyCode.Space))
        {
            spaceIsUp = true;
        }

    }

    /// <summary>
    /// While inside a floor2 trigger, the ball is carried around that object's forward axis at 20
    /// degrees per second.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("floor2"))
        {
            transform.RotateAround(other.transform.position, other.transform.forward, -20f * Time.deltaTime);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // No code here clears isGrounded when the ball leaves the trigger; only a ground jump
        // does.
        if (other.gameObject.CompareTag("floor") || other.gameObject.CompareTag("floor2"))
        {
            isGrounded = true;
            if (hasDouble)
            {
                hasJump = true;
            }
        }

        //Pill/Power-up Functions
        if (other.gameObject.CompareTag("pill"))
        {
            hasBoost = true;
            other.gameObject.SetActive(false);
        }
        // Setting hasJumped and spaceIsUp here means the double jump is ready as soon as the next
        // floor entry grants hasJump.
        if (other.gameObject.CompareTag("jump"))
        {
            powerText.text = "Double Jump Available!";
            powerUp.Play();
            hasDouble = true;
            hasJumped = true;
            spaceIsUp = true;
            other.gameObject.SetActive(false);
        }
        // Disabling the gem means it can only be counted once.
        if (other.gameObject.CompareTag("gem"))
        {
            gCount = gCount + 1;
            pickUp.Play();
            other.gameObject.SetActive(false);
        }

        //Gravity Change Function
        if (other.gameObject.CompareTag("WHITE"))
        {
            rotat = Quaternion.Euler(0f, 0f, 0f);
            Physics.gravity = new Vector3(0f, -9.8f, 0f);
            god.transform.rotation = rotat;
            gravMode = 0;
            gravity.Play();
        }
        if (other.gameObject.CompareTag("GREEN"))
        {
            Debug.Log("hey");
            rotat = Quaternion.Euler(0f, 0f, -90f);
            Physics.gravity = new Vector3(-9.8f, 0f, 0f);
            god.transform.rotation = rotat;
            gravMode = 1;
            gravity.Play();
        }
        if (other.gameObject.CompareTag("YELLOW"))
        {
            rotat = Quaternion.Euler(0f, 0f, -180f);
            Physics.gravity = new Vector3(0f, 9.8f, 0f);
            god.transform.rotation = rotat;
            gravMode = 2;
            gravity.Play();
        }
        if (other.gameObject.CompareTag("BLUE"))
        {
            rotat = Quaternion.Euler(0f, 0f, 90f);
            Physics.gravity = new Vector3(9.8f, 0f, 0f);
            god.transform.rotation = rotat;
            gravMode = 3;
            gravity.Play();
        }
        if (other.gameObject.CompareTag("ORANGE"))
        {
            rotat = Quaternion.Euler(-90f, 0f, 0f);
            Physics.gravity = new Vector3(0f, 0f, 9.8f);
            god.transform.rotation = rotat;
            gravMode = 4;
            gravity.Play();
        }
        if (other.gameObject.CompareTag("RED"))
        {
            rotat = Quaternion.Euler(90f, 0f, 0f);
            Physics.gravity = new Vector3(0f, 0f, -9.8f);
            god.transform.rotation = rotat;
            gravMode = 5;
            gravity.Play();
        }
    }
}
