using UnityEngine;

public class LevelProgressTracker : MonoBehaviour {
	//Script to keep track of the amount of levels you've cleared. Doesn't destroy on load
	public static int levelsCleared = 0;
    void Awake(){
		DontDestroyOnLoad (this.gameObject);
	}

	void Update(){
		if(Application.loadedLevelName == "HomeBase"){
			// The final portal is enabled only in HomeBase once four levels are cleared.
			if(levelsCleared >= 4){
				GameObject.Find ("FinalPortal").transform.FindChild("Portal5").gameObject.SetActive (true);
			}

			// O key adds a cleared level directly.
			if(Input.GetKeyDown(KeyCode.O)){
				levelsCleared++;
			}
		}
	}

	public void inc_level(){
		levelsCleared++;
	}
}
