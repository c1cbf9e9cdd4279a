/*
 * Builds the speed pickup balls and applies their effect. createPowerUp makes a small trigger
 * sphere with a 75% chance of speeding up (yellow) or slowing down (red). When the player enters
 * it, the ball deactivates, plays the player's powerupAudio and sets the static speedMultiplier to
 * 2 or 0.5, which PlayerLocomotion reads every frame. The reset back to 1 is scheduled on the
 * player's component, not on the deactivated ball. Because the multiplier is static, every ball
 * and the player share one value.
 */
using UnityEngine;

public class SpeedPowerup : MonoBehaviour {

    private bool isSpeedIncreasePowerup = false;
    public PlayerLocomotion playerClass;

	public static float speedMultiplier = 1.0f; 

	public static float getSpeedMultiplier(){
		return speedMultiplier;
	}


    void speedUp()
    {
        speedMultiplier = 2f;
        // Dropping any pending reset first means the latest pickup always gets its full 2 seconds.
        playerClass.CancelInvoke("resetSpeedMultiplier");
        playerClass.Invoke("resetSpeedMultiplier", 2f);
    }

    void slowDown()
    {
        speedMultiplier = .5f;
        playerClass.CancelInvoke("resetSpeedMultiplier");
        playerClass.Invoke("resetSpeedMultiplier", 2f);
    }

    
   

    public void setSpeedPowerupToIncreasing(bool isSpdInc)
    {
        isSpeedIncreasePowerup = isSpdInc;
        Renderer rend = GetComponent<Renderer>();
        if (isSpdInc)
        {
            rend.material.color = Color.yellow;
        }
        else
        {
            rend.material.color = Color.red;
        }
    }

    public void setPlayerClass(PlayerLocomotion playerScriptClass)
    {
        playerClass = playerScriptClass;
    }







    // Section on spawning powerup balls

    public static GameObject createPowerUp(PlayerLocomotion playerScriptClass)
    {
        GameObject powerupBall = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        powerupBall.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        powerupBall.AddComponent<SpeedPowerup>();
        // Integer Range(0, 100) yields 0 to 99, so values below 75 give a speed-up 75% of the
        // time.
        powerupBall.GetComponent<SpeedPowerup>().setSpeedPowerupToIncreasing(Random.Range(0, 100) < 75);
        powerupBall.GetComponent<SpeedPowerup>().setPlayerClass(playerScriptClass);
        // As a trigger the ball lets the player pass through and fires OnTriggerEnter rather than
        // a collision.
        powerupBall.GetComponent<Collider>().isTrigger = true;
        return powerupBall;
    }






    // Section on destroying powerup balls
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player"){
            gameObject.SetActive(false);
            // The clip comes from the player, so playerClass must be set before any pickup
            // happens.
            AudioSource.PlayClipAtPoint(playerClass.powerupAudio, transform.position);
            
            if (isSpeedIncreasePowerup)
            {
                speedUp();
            } else
            {
                slowDown();
            }

        }
    }


}
