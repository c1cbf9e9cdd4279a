/*
 * Runs four 4×4 sudoku grids and opens a door when all of them are filled in correctly. Start
 * caches the Text labels of the cells that ValidateAllSudoku compares. Each label sits two levels
 * below its named cell. Z and X step the selected editable cell through 1 to 4 and wrap around.
 * After every change all four grids are checked again, and the first full match hides the door,
 * plays the sound and ends all further input.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Area3Room2 : MonoBehaviour {
	
	public static string currentSudoku = string.Empty;
	public static bool currentPieceCanBeChanged = true;
	private Text S1A1, S1A2, S1A3, S1A4;
	private Text S1B2, S1B3;
	private Text S1C2, S1C3;
	private Text S1D1, S1D4;
	private Text S2B1, S2B2, S2B3, S2B4;
	private Text S2C2, S2C3;
	private Text S2D1, S2D4;
	private Text S3A1, S3A4;
	private Text S3D1, S3D4;
	private Text S3C1, S3C2, S3C3, S3C4;
	private Text S4A1, S4A4;
	private Text S4C1, S4C4;
	private Text S4B1, S4B2, S4B3, S4B4;

	/// <summary>
	/// Static and set by other code; the key handlers only do something when it is not null and its
	/// SquareSudoku is editable.
	/// </summary>
	public static GameObject currentPiece;
	public static GameObject nextPiece;
	public AudioSource audio;
	private bool puzzleFinished;

	// Use this for initialization
	void Start () {
		Transform S1 = transform.FindChild("4Sudoku1");
		Transform S2 = transform.FindChild("4Sudoku2");
		Transform S3 = transform.FindChild("4Sudoku3");
		Transform S4 = transform.FindChild("4Sudoku4");

		S1A1 = S1.FindChild("A1").GetChild (0).GetChild (0).GetComponent<Text>();
		S1A2 = S1.FindChild("A2").GetChild (0).GetChild (0).GetComponent<Text>();
		S1A3 = S1.FindChild("A3").GetChild (0).GetChild (0).GetComponent<Text>();
		S1A4 = S1.FindChild("A4").GetChild (0).GetChild (0).GetComponent<Text>();
		S1B2 = S1.FindChild("B2").GetChild (0).GetChild (0).GetComponent<Text>();
		S1B3 = S1.FindChild("B3").GetChild (0).GetChild (0).GetComponent<Text>();
		S1C2 = S1.FindChild("C2").GetChild (0).GetChild (0).GetComponent<Text>();
		S1C3 = S1.FindChild("C3").GetChild (0).GetChild (0).GetComponent<Text>();
		S1D1 = S1.FindChild("D1").GetChild (0).GetChild (0).GetComponent<Text>();
		S1D4 = S1.FindChild("D4").GetChild (0).GetChild (0).GetComponent<Text>();
		S2B1 = S2.FindChild("B1").GetChild (0).GetChild (0).GetComponent<Text>();
		S2B2 = S2.FindChild("B2").GetChild (0).GetChild (0).GetComponent<Text>();
		S2B3 = S2.FindChild("B3").GetChild (0).GetChild (0).GetComponent<Text>();
		S2B4 = S2.FindChild("B4").GetChild (0).GetChild (0).GetComponent<Text>();
		S2C2 = S2.FindChild("C2").GetChild (0).GetChild (0).GetComponent<Text>();
		S2C3 = S2.FindChild("C3").GetChild (0).GetChild (0).GetComponent<Text>();
		S2D1 = S2.FindChild("D1").GetChild (0).GetChild (0).GetComponent<Text>();
		S2D4 = S2.FindChild("D4").GetChild (0).GetChild (0).GetComponent<Text>();
		S3A1 = S3.FindChild("A1").GetChild (0).GetChild (0).GetComponent<Text>();
		S3A4 = S3.FindChild("A4").GetChild (0).GetChild (0).GetComponent<Text>();
		S3D1 = S3.FindChild("D1").GetChild (0).GetChild (0).GetComponent<Text>();
		S3D4 = S3.FindChild("D4").GetChild (0).GetChild (0).GetComponent<Text>();
		S3C1 = S3.FindChild("C1").GetChild (0).GetChild (0).GetComponent<Text>();
		S3C2 = S3.FindChild("C2").GetChild (0).GetChild (0).GetComponent<Text>();
		S3C3 = S3.FindChild("C3").GetChild (0).GetChild (0).GetComponent<Text>();
		S3C4 = S3.FindChild("C4").GetChild (0).GetChild (0).GetComponent<Text>();
		S4A1 = S4.FindChild("A1").GetChild (0).GetChild (0).GetComponent<Text>();
		S4A4 = S4.FindChild("A4").GetChild (0).GetChild (0).GetComponent<Text>();
		S4C1 = S4.FindChild("C1").GetChild (0).GetChild (0).GetComponent<Text>();
		S4C4 = S4.FindChild("C4").GetChild (0).GetChild (0).GetComponent<Text>();
		S4B1 = S4.FindChild("B1").GetChild (0).GetChild (0).GetComponent<Text>();
		S4B2 = S4.FindChild("B2").GetChild (0).GetChild (0).GetComponent<Text>();
		S4B3 = S4.FindChild("B3").GetChild (0).GetChild (0).GetComponent<Text>();
		S4B4 = S4.FindChild("B4").GetChild (0).GetChild (0).GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!puzzleFinished) {
			if (Input.GetKeyDown (KeyCode.Z) && currentPiece != null && currentPiece.GetComponent <SquareSudoku> ().isEditable) {
				// Int32.Parse throws if the cell text is not a plain integer, so the label has to
				// start out holding a digit.
				int value = Int32.Parse (currentPiece.transform.GetChild (0).GetChild (0).GetComponent <Text> ().text);
				value++;
				// Wraps 4 up to 1, so Z runs 1→2→3→4→1.
				if (value == 5) {
					value = 1;
				}
				currentPiece.transform.GetChild (0).GetChild (0).GetComponent <Text> ().text = value.ToString();
				puzzleFinished = this.ValidateAllSudoku ();
				if (puzzleFinished) {
					GameObject.Find ("Room2Door").SetActive(false);
					audio.Play();
				}
			}
			if (Input.GetKeyDown(KeyCode.X) && currentPiece != null && currentPiece.GetComponent <SquareSudoku> ().isEditable) {
				int value = Int32.Parse (currentPiece.transform.GetChild (0).GetChild (0).GetComponent <Text> ().text);
				value--;
				// Wraps downward: 1 goes to 4. A value of 0 parsed from the label lands on -1 and
				// is also sent to 4.
				if (value == 0 || value == -1) {
					value = 4;
				}
				currentPiece.transform.GetChild (0).GetChild (0).GetComponent <Text> ().text = value.ToString();
				puzzleFinished = this.ValidateAllSudoku ();
				if (puzzleFinished) {
					GameObject.Find ("Room2Door").SetActive(false);
					audio.Play();
				}
			}
		}
	}

	/// <summary>
	/// Returns false at the first cached cell whose text differs from its fixed expected digit, and
	/// true only when every one matches. Only the cells cached in Start are checked.
	/// </summary>
	bool ValidateAllSudoku() {
		if (!this.S1A1.text.Equals ("4")) {
			return false;
		}
		if (!this.S1A2.text.Equals ("2")) {
			return false;
		}
		if (!this.S1A3.text.Equals ("3")) {
			return false;
		}
		if (!this.S1A4.text.Equals ("1")) {
			return false;
		}
		if (!this.S1B2.text.Equals ("3")) {
			return false;
		}
		if (!this.S1B3.text.Equals ("4")) {
			return false;
		}
		if (!this.S1C2.text.Equals ("1")) {
			return false;
		}
		if (!this.S1C3.text.Equals ("2")) {
			return false;
		}
		if (!this.S1D1.text.Equals ("2")) {
			return false;
		}
		if (!this.S1D4.text.Equals ("3")) {
			return false;
		}
		if (!this.S2B1.text.Equals ("2")) {
			return false;
		}
		if (!this.S2B2.text.Equals ("1")) {
			return false;
		}
		if (!this.S2B3.text.Equals ("3")) {
			return false;
		}
		if (!this.S2B4.text.Equals ("4")) {
			return false;
		}
		if (!this.S2C2.text.Equals ("2")) {
			return false;
		}
		if (!this.S2C3.text.Equals ("1")) {
			return false;
		}
		if (!this.S2D1.text.Equals ("1")) {
			return false;
		}
		if (!this.S2D4.text.Equals ("2")) {
			return false;
		}
		if (!this.S3A1.text.Equals ("4")) {
			return false;
		}
		if (!this.S3A4.text.Equals ("1")) {
			return false;
		}
		if (!this.S3D1.text.Equals ("3")) {
			return false;
		}
		if (!this.S3D4.text.Equals ("4")) {
			return false;
		}
		if (!this.S3C1.text.Equals ("2")) {
			return false;
		}
		if (!this.S3C2.text.Equals ("4")) {
			return false;
		}
		if (!this.S3C3.text.Equals ("1")) {
			return false;
		}
		if (!this.S3C4.text.Equals ("3")) {
			return false;
		}
		if (!this.S4A1.text.Equals ("4")) {
			return false;
		}
		if (!this.S4A4.text.Equals ("3")) {
			return false;
		}
		if (!this.S4C1.text.Equals ("3")) {
			return false;
		}
		if (!this.S4C4.text.Equals ("2")) {
			return false;
		}
		if (!this.S4B1.text.Equals ("1")) {
			return false;
		}
		if (!this.S4B2.text.Equals ("3")) {
			return false;
		}
		if (!this.S4B3.text.Equals ("2")) {
			return false;
		}
		if (!this.S4B4.text.Equals ("4")) {
			return false;
		}
		return true;
	}
}
