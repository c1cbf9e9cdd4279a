/*
 * Runs a floor/ceiling matching quiz. Entering the trigger paints each floor tile and the ceiling
 * tile at the same index the same random black or white, except one target tile, where the two
 * colors are opposite. Z opens a query pane and freezes movement. Y then checks the static
 * currentRow/currentCol against the target, and N just closes the pane. Four correct answers in a
 * row hide the room's door; any wrong answer sets the streak back to zero.
 */
using UnityEngine;

public class Area3Room1 : MonoBehaviour {
	
	public GameObject Tiles;
	public GameObject QueryPane;

	private bool paneOpen;
	private int targetRow;
	private int targetCol;
	/// <summary>
	/// A static streak of correct answers, kept across answers; a wrong answer resets it to 0.
	/// </summary>
	public static int totalRight = 0;
	public static int currentRow;
	public static int currentCol;
	/// <summary>
	/// Static, so once it is set, later Z, Y and N presses are ignored.
	/// </summary>
	public static bool puzzleDone;

	public AudioSource happyAudio;
	public AudioSource badAudio;

	/// <summary>
	/// Set up Cubie touching the start plane as a trigger
	/// </summary>
	/// <param name="col">Col.</param>
	void OnTriggerEnter(Collider col) {
		if (col.name.Equals ("Cubie")) {
			this.SetupTiles ();
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!puzzleDone) {
			if (Input.GetKeyDown(KeyCode.Z)) { 
				QueryPane.SetActive(true);
				paneOpen = true;
				LanveriaMovement.canMove = false;
				LanveriaMovement.canJump = false;
				Rotation.canMove = false;
				Rotation.canRotate = false;
			}
			if (paneOpen) {
				if (Input.GetKeyDown(KeyCode.Y)) {
					if (currentRow == targetRow && currentCol == targetCol) {
						totalRight += 1;
						this.happyAudio.Play();
					} else {
						totalRight = 0;
						this.badAudio.Play();
					}
					// The streak must reach exactly 4. Until then Cubie is sent back to a fixed
					// point after every answer, right or wrong.
					if (totalRight == 4) {
						GameObject.Find("Room1Door").SetActive(false);
						puzzleDone = true;
					} else {
						GameObject cubie = GameObject.Find ("Cubie");
						cubie.transform.position = new Vector3(5.75f, 3f, -8f); 
					}
					QueryPane.SetActive(false);
					paneOpen = false;
					LanveriaMovement.canMove = true;
					LanveriaMovement.canJump = true;
					Rotation.canMove = true;
					Rotation.canRotate = true;
				}
				// Closes the pane without answering, so the streak stays as it is.
				if (Input.GetKeyDown(KeyCode.N)) {
					QueryPane.SetActive(false);
					paneOpen = false;
					LanveriaMovement.canMove = true;
					LanveriaMovement.canJump = true;
					Rotation.canMove = true;
					Rotation.canRotate = true;
				}
			}
		}
	}

	private void SetupTiles() {
		// Gives 1 to 49 (the upper bound is excluded). With col = n/7+1 and row = n%7, n=15 gives
		// column 3, row 1. Multiples of 7 use row 7, and n=49 would give column 8, which wraps to
		// 1.
		int targetTile = Random.Range (1, 50);
		int col = (targetTile / 7) + 1;
		if (col == 8) {
			col = 1;
		}
		int row = (targetTile % 7);
		if (row == 0) {
			row = 7;
		}

		Transform floorTiles = Tiles.transform.FindChild ("Floor");
		Transform ceilingTiles = Tiles.transform.FindChild ("Ceiling");
		for (int i = 0; i < floorTiles.childCount; i++) {
			Transform floorCol = floorTiles.transform.GetChild (i);
			Transform ceilingCol = ceilingTiles.transform.GetChild(i);
			for (int j = 0; j < floorCol.childCount; j++) {
				// The 1-based column and row are compared with the 0-based loop indexes, so floor
				// and ceiling need the same column and tile order.
				if (((i + 1) == col) && ((j + 1) == row)) {
					int which = Random.Range(0, 2);
					// Only at the target tile do floor and ceiling get opposite colors; the
					// unequal condition guarantees that one is white and the other black.
					Color floorColor = (which == 0) ? Color.white : Color.black;
					Color ceilingColor = (which == 1) ? Color.white : Color.black;
					floorCol.GetChild(j).gameObject.GetComponent<Renderer>().material.color = floorColor;
					ceilingCol.GetChild(j).gameObject.GetComponent<Renderer>().material.color = ceilingColor;
				} else {
					Color randomBlackOrWhite = (Random.Range(0, 2) == 0) ? Color.white : Color.black;
					floorCol.GetChild(j).gameObject.GetComponent<Renderer>().material.color = randomBlackOrWhite;
					ceilingCol.GetChild(j).gameObject.GetComponent<Renderer>().material.color = randomBlackOrWhite;
				}
			}
		}

		targetRow = row;
		targetCol = col;
	}
}
