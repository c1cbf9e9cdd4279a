/*
 * Gives Cubie Door Key 1 on contact, with a sound when one is assigned.
 */
using UnityEngine;

public class Rm2_5Detector1 : MonoBehaviour {
	public AudioSource audioSrc;
	
	void OnTriggerEnter(Collider other){
		Debug.Log ("2; OnColliderEnter: col = " + other.name);
		if (other.name.Equals ("Cubie")) {
			if(audioSrc != null){
				audioSrc.Play ();
			} else {
				Debug.LogWarning ("No audio on this instance!");
			}

			// The Contains check keeps repeat visits from adding a second copy of the key.
			if(!InventoryManager.inventory.Contains ("Door Key 1")){
				InventoryManager.inventory.Add ("Door Key 1");
			}

		}
	}
}
