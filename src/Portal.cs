/*
 * Shows a teleport prompt when Cubie enters a portal trigger and loads a scene when the player
 * says yes. Entering stores this portal's object name in the static currentPortal, picks the
 * prompt text from it, and freezes LanveriaMovement and Rotation. The player answers through
 * buttonInput from UI buttons, or with the Y and N keys checked in Update while windowOpen is
 * true. Both paths map the same names to the same scenes, so a new portal needs an entry in the
 * prompt and in both load branches. The last Lanveria portal also adds one cleared level before
 * returning to HomeBase.
 */
using UnityEngine;
using UnityEngine.UI;

public class Portal : MonoBehaviour {
	public GameObject teleportQuery;

	public Text teleportQueryText;

	/// <summary>
	/// Static, so the most recently entered portal sets the destination, whichever Portal
	/// instance's buttonInput handles the click.
	/// </summary>
	public static string currentPortal = string.Empty; //Tells the teleportQueryText what to display

	private bool windowOpen = false;

	void Awake() {
		//Keep sound effects and BGM until the end, persists in all scenes
		DontDestroyOnLoad(GameObject.Find ("Sound Effects"));
		DontDestroyOnLoad(GameObject.Find ("BGM"));
	}

	void Start(){
		teleportQuery.SetActive(false);
		// The time scale is global and survives scene loads, so this brings back normal speed when
		// a portal scene starts.
		Time.timeScale = 1.0f;
	}
	
	void OnTriggerEnter(Collider other){
		if(other.name.Equals("Cubie")){
			// All later choices depend on this object name, so portal objects must keep these
			// exact names.
			currentPortal = this.gameObject.name;
			teleportQuery.SetActive(true);

			if(currentPortal.Equals("Portal1")){
				teleportQueryText.text = "Teleport to Level 1?";
			} else if(currentPortal.Equals("Portal2")){
				teleportQueryText.text = "Teleport to Level 2?";
			} else if(currentPortal.Equals("Portal3")){
				teleportQueryText.text = "Teleport to Level 3?";
			} else if(currentPortal.Equals ("Portal4")){
				teleportQueryText.text = "Teleport to Level 4?";
			} else if(currentPortal.Equals ("Portal5")){
				teleportQueryText.text = "Teleport to Level 5?";
			} else if (currentPortal.Equals ("LanveriaLevelPortal")){
				teleportQueryText.text = "Teleport to Area 2?";
            } else if (currentPortal.Equals ("LanveriaLevelPortal2")){
				teleportQueryText.text = "Teleport to Area 3?";
            } else if (currentPortal.Equals ("LanveriaLevelPortal3")){
				teleportQueryText.text = "Teleport to The End!";
            } else {
				teleportQueryText.text = "Error handling message.";
			}

			// Movement stays frozen until the player answers; each answer path sets both flags
			// back to true.
			LanveriaMovement.canMove = false;
			Rotation.canMove = false;

			windowOpen = true;
		}
	}

	/// <summary>
	/// An i of 0 means yes and loads the destination; any other value only closes the prompt.
	/// </summary>
	public void buttonInput(int i){
		if(i == 0){
			if(currentPortal.Equals("Portal1")){
				Debug.Log ("Going to Level 1.");
				// A numeric argument is a build-settings scene index, so the build's scene order
				// must match these numbers.
				Application.LoadLevel(2);
			} else if(currentPortal.Equals("Portal2")){
				Debug.Log ("Going to Level 2.");
				Application.LoadLevel(5);
			} else if(currentPortal.Equals ("Portal3")){
				Debug.Log ("Going to Level 3.");
				Application.LoadLevel(6);
			} else if(currentPortal.Equals ("Portal4")){
				Debug.Log ("Going to Level 4.");
				Application.LoadLevel (8);
			} else if(currentPortal.Equals ("Portal5")){
				Debug.Log ("Going to Level 5.");
				Application.LoadLevel (12);
			} else if (currentPortal.Equals ("LanveriaLevelPortal")){
				Debug.Log ("Going to Area 2.");
				Application.LoadLevel ("LanveriaLevel2");
			} else if (currentPortal.Equals ("LanveriaLevelPortal2")){
				Debug.Log ("Going to Area 3.");
				Application.LoadLevel ("LanveriaLevel3");
			} else if (currentPortal.Equals ("LanveriaLevelPortal3")){
				Debug.Log ("Done...?");
				// Needs an active object named MasterLevelHandler with a LevelProgressTracker
				// component.
				GameObject.Find ("MasterLevelHandler").GetComponent<LevelProgressTracker>().inc_level ();
				Application.LoadLevel ("HomeBase");
			} else {
				Debug.Log ("Going to Level idk lol this is an error");
			}
			
			LanveriaMovement.canMove = true;
			Rotation.canMove = true;
		}
		
		LanveriaMovement.canMove = true;
		Rotation.canMove = true;
		teleportQuery.SetActive(false);
		windowOpen = false;
	}
	
	void Update(){
		if(windowOpen){
			if(Input.GetKey (KeyCode.Y)){
				if(currentPortal.Equals("Portal1")){
					Debug.Log ("Going to Level 1.");
					Application.LoadLevel(2);
				} else if(currentPortal.Equals("Portal2")){
					Debug.Log ("Going to Level 2.");
					Application.LoadLevel (5);
				} else if(currentPortal.Equals ("Portal3")){
					Debug.Log ("Going to Level 3.");
					Application.LoadLevel(6);
				} else if(currentPortal.Equals ("Portal4")){
					Debug.Log ("Going to Level 4.");
					Application.LoadLevel (8);
				} else if(currentPortal.Equals ("Portal5")){
					Debug.Log ("Going to Level 5.");
					Application.LoadLevel (12);
				} else if(currentPortal.Equals ("LanveriaLevelPortal")){
					Debug.Log ("Going to Area 2.");
					Application.LoadLevel ("LanveriaLevel2");
				} else if (currentPortal.Equals ("LanveriaLevelPortal2")){
					Debug.Log ("Going to Area 3.");
					Application.LoadLevel ("LanveriaLevel3");
				} else if (currentPortal.Equals ("LanveriaLevelPortal3")){
					Debug.Log ("Done...?");
					// Counts the level as cleared before returning to HomeBase, as the button does.
					GameObject.Find ("MasterLevelHandler").GetComponent<LevelProgressTracker>().inc_level ();
					Application.LoadLevel ("HomeBase");
				} else {
					Debug.Log ("Going to Level idk lol this is an error");
				}

				LanveriaMovement.canMove = true;
				Rotation.canMove = true;
				windowOpen = false;

			} if(Input.GetKey (KeyCode.N)){
				LanveriaMovement.canMove = true;
				Rotation.canMove = true;
				teleportQuery.SetActive(false);
				windowOpen = false;
			}
		}
	}
}
