/*
 * Gives Cubie Door Key 2 on contact and plays a sound; repeat visits add no duplicate.
 */
using UnityEngine;

public class Rm2_5Detector2 : MonoBehaviour {
	public AudioSource audioSrc;
	
	void OnTriggerEnter(Collider other){
		if (other.name.Equals ("Cubie")) {
			audioSrc.Play ();
			if(!InventoryManager.inventory.Contains ("Door Key 2")){
				InventoryManager.inventory.Add ("Door Key 2");
			}
		}
	}
}
