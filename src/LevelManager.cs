/*
 * Keeps the level puzzle state in statics and provides the handlers that player triggers call.
 * HitCylinder runs a four-step sequence, A then B then C, after which D removes the Door2 pair.
 * The switch flags record how far the sequence has got, and any hit out of order clears them.
 * UnlockDoor uses a named key from InventoryManager.inventory to remove a door pair.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	//Rm 1 Variables
	public static int room1Progress = 0;
	
	private const float CYLINDER_UP = 5.6f;
	private const float CYLINDER_DOWN = 5.35f;
	
	public AudioSource room2Audio;
	
	private static bool switchA = false;
	private static bool switchB = false;
	private static bool switchC = false;
	
	public static void HitCylinder(GameObject col){
		if(col.name.Equals ("Rm2CylinderA")){
			GameObject.Find ("SFXA").GetComponent<AudioSource>().Play ();
			// A starts the sequence only when no switch is set; a second A in mid-sequence clears
			// everything.
			if(!switchA && !switchB && !switchC){
				switchA = true;
			} else {
				clearAllSwitches ();
			}
			
		}else if(col.name.Equals("Rm2CylinderB")){
			GameObject.Find ("SFXB").GetComponent<AudioSource>().Play ();
			if(switchA){
				switchB = true;
			} else {
				clearAllSwitches ();
			}
			
		}else if(col.name.Equals("Rm2CylinderC")){
			GameObject.Find ("SFXC").GetComponent<AudioSource>().Play ();
			if(switchB){
				switchC = true;
			} else {
				clearAllSwitches ();
			}

		}else if(col.name.Equals("Rm2CylinderD")){
			GameObject.Find ("SFXD").GetComponent<AudioSource>().Play ();
			// D checks only switchC, which can be set only after B, which needs A. The switches
			// stay set after the doors are removed.
			if(switchC){
				Destroy (GameObject.Find ("Door2"));
				Destroy (GameObject.Find ("Door2b"));
			} else {
				clearAllSwitches ();
			}
			
		}else {
			Debug.Log ("idk tbh fam");
		}
	}
	
	public static void clearAllSwitches(){
		switchA = false;
		switchB = false;
		switchC = false;
	}
	
	public static void UnlockDoor(GameObject col){
		if(col.name.Equals("Door3")){
			// The key is used up only when the door opens; without it, touching the door changes
			// nothing.
			if(InventoryManager.inventory.Contains("Door Key 1")){
				Destroy (col);
				Destroy (GameObject.Find("Door3b"));
				InventoryManager.inventory.Remove("Door Key 1");
			}
		}else if(col.name.Equals("Door4")){
			if(InventoryManager.inventory.Contains("Door Key 2")){
				Destroy (col);
				Destroy (GameObject.Find("Door4b"));
				InventoryManager.inventory.Remove("Door Key 2");
			}
		}else {
			Debug.Log ("idk tbh fam");
		}
	}
}
