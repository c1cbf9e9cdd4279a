/*
 * Runs the player's movement, damage and death on a cylinder track. Each frame it sets the forward
 * velocity along +z, scaled by the shared SpeedPowerup.speedMultiplier. Horizontal input turns the
 * track pieces instead of moving the player sideways. Two forces keep the rigidbody near the
 * track: a tangential push based on its x offset, and a pull toward the track axis scaled by its
 * distance from the cylinder surface. playerHealth counts up while the player touches an obstacle
 * and drops by one each second. Reaching maxPlayerHealth ends the game by stopping time and
 * showing the game-over screen.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;


public class PlayerLocomotion : MonoBehaviour
{
	public const int maxPlayerHealth = 20;
	private int playerHealth;
	public float sideSpeed;
	public float forwardSpeed;
	
	private Rigidbody playerBody;
	private racetrack_generator raceTrackScript;
	private UI_Scripting uiInteractions;
	
	// Audio Variables
	public AudioClip collisionAudio;
	public AudioClip deathAudio;
	public AudioClip powerupAudio;

	bool initialized;


    //---
    // External Functions
    //---

    // Initialization
	void Awake () {

        init();
	
	}

    public void init()
    {
        if (!initialized)
        {
            // Set before raceTrackScript.init runs, because that call builds the track and calls
            // this init back; the flag makes the inner call return at once instead of recursing.
            initialized = true;

            // Zeroed before the track is built, because track setup colors its obstacles from
            // getHealth.
            playerHealth = 0;
            // Get components
            playerBody = GetComponent<Rigidbody>();
            raceTrackScript = GameObject.Find("raceTrack").GetComponent<racetrack_generator>();
            raceTrackScript.init();
            uiInteractions = GameObject.Find("UI_Interactions").GetComponent<UI_Scripting>();

            raceTrackScript.setColor(gameObject, Color.white);
            // With the first piece's axis at x=0, y=0, the point (5, 5, 10) is projected onto the
            // surface at radius 2.5, giving roughly (1.77, 1.77, 10).
            transform.position = raceTrackScript.trackEdgeLocationAtPoint(new Vector3(racetrack_generator.racetrackScale.x, racetrack_generator.racetrackScale.x, 10));
            // The first heal runs immediately, then once per second of scaled time, so it stops
            // while Time.timeScale is 0.
            InvokeRepeating("heal", 0, 1.0f);
        }
    }
	
	// Update is called once per frame
	void Update () {
        HandleCharacterCylindarRacetrackMovement();
        stickPlayerToTrack();
		
		if (Input.GetKey(KeyCode.Escape)) {
			Application.LoadLevel("HomeBase");
		}
	}




    //---
    // Small Helper Functions
    //---

    void HandleCharacterCylindarRacetrackMovement()
    {
        GameObject currentRacetrack = raceTrackScript.getCurrRacetrack();
        float horizontalMoveFactor = Input.GetAxis("Horizontal");

        // Make the player always go forward
        Vector3 playerForward = raceTrackScript.ParallelVectorToTrack(transform.position) * Time.deltaTime * forwardSpeed * SpeedPowerup.getSpeedMultiplier();

        // Slowly tilt the player to the track on auto-pilot
        Vector3 currRacetrackInside = new Vector3(currentRacetrack.transform.position.x, currentRacetrack.transform.position.y, transform.position.z);


        Vector3 startProjectLocation = currentRacetrack.transform.position - new Vector3(0, 0, currentRacetrack.transform.lossyScale.y);
        // The first vector runs along z and the second runs out radially from the axis at the
        // player's depth, so their cross product is tangent to the cylinder around its axis.
        Vector3 crossAmt = Vector3.Cross(startProjectLocation - currRacetrackInside, transform.position - currRacetrackInside);

        // Apply Left Right Movements to the racetrack
        raceTrackScript.rotateRacetracks(1.0f * sideSpeed * Time.deltaTime * horizontalMoveFactor);

        // Apply some force to the player to make up for updates
        float distFromTrack = (Mathf.Abs(playerBody.position.x) - Mathf.Abs(raceTrackScript.getCurrRacetrack().transform.position.x)) / raceTrackScript.TrackRadius();
        // The x-sign term flips the push between the two sides. For example, px=2.5 on a track
        // centered at x=0 with radius 2.5 gives distFromTrack=1 and a force of 5000 along the
        // tangent.
        Vector3 forceNormalOfPlayerXAxis = Vector3.Normalize(crossAmt) * -(playerBody.position.x / Mathf.Abs(playerBody.position.x)) * distFromTrack * 5000f;
        playerBody.AddForce(forceNormalOfPlayerXAxis);

        // Apply Forward Movements to the Player
        playerBody.velocity = playerForward;
    }

    void stickPlayerToTrack()
    {
        // Determine pos of closest location on any cylinder
        Vector3 edgeLocation = raceTrackScript.trackEdgeLocationAtPoint(transform.position);

        float dist = Vector3.Distance(edgeLocation, transform.position);

        // Determine vector to right location on current cylinder
        Vector3 acc = Vector3.Normalize(-1 * raceTrackScript.TrackMidpointToPos(getPlayerPos()));

        // Apply vector
        float forceAmt = dist * 10000;
        // The force always points toward the track axis. For example, a player 3 units from the
        // axis with radius 2.5 is 0.5 from the surface and gets 5000 inward.
        playerBody.AddForce(forceAmt * acc);
    }


    // Locational Convenience Functions
    public Vector3 getPlayerPos()
    {
        return new Vector3(transform.position.x, transform.position.y, transform.position.z);
    }
    public GameObject getPlayer()
    {
        return gameObject;
    }


    //---
    // Powerup and collision Functions
    //---
    void resetSpeedMultiplier()
    {
        // SpeedPowerup reaches this method by name through Invoke on this component, so renaming
        // it silently breaks the reset.
        SpeedPowerup.speedMultiplier = 1.0f;
    }



    // Track player collisions
    void OnCollisionEnter(Collision collide)
    {
        GameObject collidee = collide.collider.gameObject;

        // Check player hitting wall
        if (collidee.name == "obstacle" && GetComponent<SpeedPowerup>() == null)
        {
            // Deals one hit on contact, then one every 0.2 s until OnCollisionExit. Powerup balls
            // share the "obstacle" name but are triggers, so they never reach this callback.
            InvokeRepeating("hitObstacle", 0, 0.2f);
        }
    }

    public int getHealth()
    {
        return playerHealth;
    }


    void hitObstacle()
    {
        AudioSource.PlayClipAtPoint(collisionAudio, transform.position);
        playerHealth++;
        raceTrackScript.setAllObstacleColors();
        // After 20 net hits the player dies; heal removes one hit per second, so sustained contact
        // (five hits a second) outpaces it.
        if (playerHealth >= maxPlayerHealth)
        {
            death();
        }

    }

    //Heals player health by 1 every second
    void heal()
    {
        // The guard keeps the count at zero or above. Each change recolors the obstacles so their
        // tint tracks the count.
        if (playerHealth > 0)
        {
            playerHealth--;
            raceTrackScript.setAllObstacleColors();
        }
    }

    void death()
    {
        resetSpeedMultiplier();
        CancelInvoke("heal");
        AudioSource.PlayClipAtPoint(deathAudio, transform.position);
        uiInteractions.showGameOverScreen();
        // A timeScale of 0 halts physics and every Invoke-scheduled call, including pending
        // hitObstacle repeats. UI_Scripting restores it to 1 before loading a scene.
        Time.timeScale = 0;
    }

    void OnCollisionExit(Collision collide)
    {
        GameObject collidee = collide.collider.gameObject;

        // Stop taking damage when the collision ends
        if (collidee.name == "obstacle" && GetComponent<SpeedPowerup>() == null)
        {
            // Cancels every pending hitObstacle call on this component, including ones started by
            // other obstacles still in contact.
            CancelInvoke("hitObstacle");
        }

    }
}
