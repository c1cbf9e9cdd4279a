/*
 * Shows the player's current area and room in a UI Text, built from the name of the trigger the
 * player entered. Start caches the Text on this object. The static updateView, called from player
 * triggers, turns substrings of that name into a label.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocationManager : MonoBehaviour {
	private static Text locationView = null;
    
	// Use this for initialization
	void Start () {
		locationView = GetComponent<Text>();
	}

	public static void updateView(string s){
		string area;
		if (s.Contains ("Area1")) {
			area = "Area 1 - ";
		} else if (s.Contains ("Area2")) {
			area = "Area 2 - ";
		} else if (s.Contains ("Area3")) {
			area = "Area 3 - ";
		} else {
			area = "Area ? - ";
		}

		string room;
		// Half rooms are tested before their whole-number prefixes because "Room1" is also found
		// inside "Room1.5". A name containing Area2 and Room1.5 shows "Area 2 - Room 1.5".
		if (s.Contains ("Room0.5")) {
			room = "Room 0.5";
		} else if (s.Contains ("Room1.5")) {
			room = "Room 1.5";
		} else if (s.Contains ("Room1")) {
			room = "Room 1";
		} else if (s.Contains ("Room2.5")) {
			room = "Room 2.5";
		} else if (s.Contains ("Room2")) {
			room = "Room 2";
		} else if (s.Contains ("Room3.5")) {
			room = "Room 3.5";
		} else if (s.Contains ("Room3")) {
			room = "Room 3";
		} else if (s.Contains ("RoomEnd")) {
			room = "Room End";
		} else {
			room = "Room ?";
		}

		// Calls made before Start has cached the Text leave the display unchanged.
		if(locationView != null)
			locationView.text = area + room;
	}
}
