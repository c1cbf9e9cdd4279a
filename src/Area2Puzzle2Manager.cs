/*
 * Re-colors the tile grid at random each time Cubie enters the trigger and sets the fall respawn
 * point to this room's start. Tiles under the "Squares" object are walked column by column; each
 * gets one of six colors, and its name is changed to match. Brown tiles are the only solid ones,
 * and every other tile becomes a trigger. LoseHP passes damage on to StatusHandler and sends Cubie
 * back to the respawn point when HP reaches zero or less.
 */
using UnityEngine;

public class Area2Puzzle2Manager : MonoBehaviour {
	private const int NUM_COLUMNS = 10;
 	private const int NUM_ROWS = 9; 
	public static string lastSteppedOn = "Init";
	public static int totalHP = 100;
	public static int currentHP = 100;

	private enum RandomColor {
		white,
		blue,
		yellow,
		green,
		red,
		brown
	}
	
	private GameObject Squares;
	private bool hasBeenInitializedBefore;
	public static Vector3 CubieFailRespawnPoint;

	// Use this for initialization
	void Start () {
		this.Squares = GameObject.Find ("Squares");
		// A fixed start point for this room. Entering the trigger copies it to
		// Catcher.basePosition, so falls in this room land here.
		CubieFailRespawnPoint = new Vector3 (-6f, 11.5f, 0.0f);
	}

	void OnTriggerEnter(Collider other)
	{
			if (other.gameObject.name.Equals("Cubie"))
			{
				// This runs again on every entry, so each visit rolls a fresh layout.
				this.GeneratePuzzle();
				hasBeenInitializedBefore = true;
				Catcher.basePosition = CubieFailRespawnPoint;
			}
	}

	public static void LoseHP(int amount) {
		StatusHandler.LoseHP (amount);

		// Zero counts as dead, so a hit that leaves exactly 0 HP also respawns Cubie.
		if (StatusHandler.currentHP <= 0) {
			GameObject cubie = GameObject.Find ("Cubie");
			cubie.transform.position = CubieFailRespawnPoint;
		}
	}

	private void GeneratePuzzle()
	{
		for (int i = 0; i < Squares.transform.childCount; i++) {
			Transform column = Squares.transform.GetChild(i);
			for (int j = 0; j < column.childCount; j++) {
				GameObject tile = column.transform.GetChild(j).gameObject;
				// Every tile is made a trigger first, because the same tile may have been brown
				// and solid on an earlier roll.
				if (!tile.GetComponent <BoxCollider>().isTrigger) {
					tile.GetComponent <BoxCollider>().isTrigger = true;
				}
				// Random.value can return exactly 1.0, which gives 6. The next check folds that
				// into 5, so brown covers [5/6, 1]. For example, 0.5 becomes 3, which is green.
				int randomColorNum = (int) (Random.value * 6);
				if (randomColorNum == 6) {
					randomColorNum = 5;
				}
				switch (randomColorNum) {
				case 0:
					tile.name = "WhiteTile";
					tile.GetComponent<Renderer>().material.color = Color.white;
					break;
				case 1:
					tile.name = "BlueTile";
					tile.GetComponent<Renderer>().material.color = Color.blue;
					break;
				case 2:
					tile.name = "YellowTile";
					tile.GetComponent<Renderer>().material.color = Color.yellow;
					break;
				case 3:
					tile.name = "GreenTile";
					tile.GetComponent<Renderer>().material.color = Color.green;
					break;
				case 4:
					tile.name = "RedTile";
					tile.GetComponent<Renderer>().material.color = Color.red;
					break;
				case 5:
					tile.name = "BrownTile";
					tile.GetComponent<Renderer>().material.color = new Color(0.54f, 0.27f, 0.07f);
					// Only brown stops Cubie; any other color can be passed through as a trigger.
					tile.GetComponent <BoxCollider>().isTrigger = false;
					break;
				default:
					tile.name = "Error";
					Debug.Log ("An error has occurred with colors.");
					break;
				}

			}
		}
	}
}
