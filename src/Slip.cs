/*
 * Controls Cubie sliding across tiles. Touching a tile whose name has Cube but not Pillar locks
 * LanveriaMovement and starts a slide in the held direction. Touching a Pillar stops the slide.
 * The direction and state are statics shared by every tile and by the maze triggers that reset
 * them. Each tile's Update either moves Cubie or, after a pillar, waits for a new direction.
 */
using UnityEngine;

public class Slip : MonoBehaviour {
	GameObject Cubie;
	public static float horizontal = 0;
	public static float vertical;
	public static bool sliding;
	public static bool hitPillar;

	public void Start(){
		Cubie = GameObject.Find ("Cubie");
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.gameObject.name.Equals("Cubie")){
			LanveriaMovement.canMove = false;

			if(this.gameObject.name.Contains ("Cube") && !this.gameObject.name.Contains ("Pillar")){
				if(!sliding){
					// Direction is read only when no slide is under way and none is stored, so
					// later tiles keep the current direction.
					if(horizontal == 0 && vertical == 0){
						horizontal = Input.GetAxisRaw ("Horizontal");
						vertical = Input.GetAxisRaw ("Vertical");
					} 
				}

					// With no direction held, Cubie waits as at a pillar until one is pressed.
					sliding = horizontal != 0 || vertical != 0;
					hitPillar = !sliding;
			} else if(this.gameObject.name.Contains ("Pillar")){
				horizontal = 0;
				vertical = 0;
				sliding = false;
				hitPillar = true;
			}
		}
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.name.Equals("Cubie")){
		}
	}

	public void Update(){
		if(sliding){
			if(!LanveriaMovement.canMove){
				// Every Slip instance runs this step, so each frame Cubie moves once per Slip
				// object, 0.05 units per second each time.
				Cubie.transform.Translate(horizontal * Time.deltaTime * 0.05f, 0, vertical * Time.deltaTime * 0.05f);
			}
		} else if(hitPillar){
			horizontal = Input.GetAxisRaw ("Horizontal");
			vertical = Input.GetAxisRaw ("Vertical");
			if(horizontal != 0 || vertical != 0){
				sliding = true;
				hitPillar = false;
			}
		}
	}
}
