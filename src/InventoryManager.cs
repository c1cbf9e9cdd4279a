/*
 * Shows the static inventory list in this object's Text. Each frame it compares the list's count
 * with the last count it drew and rebuilds the text only when the two differ.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryManager : MonoBehaviour {

	private Text inventoryView;
	public static List<string> inventory; // what id's the player has
	private int inventoryCount;
	
	// Use this for initialization
	void Start () {
		// The static list is replaced, so anything added before Start runs is dropped.
		inventory = new List<string>();
		inventoryCount = inventory.Count;
		inventoryView = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if (inventory.Count != inventoryCount) {
			inventoryCount = inventory.Count;
			this.ReDrawList();
		}
	}

	void ReDrawList() {
		string o = "Inventory:\n";
		foreach (string i in InventoryManager.inventory) {
			o += "-" + i + "\n";
		}
		// An empty list prints "Inventory:" followed by "- None".
		if (InventoryManager.inventory.Count == 0) {
			o += "- None";
		}
		inventoryView.text = o;
	}
}
