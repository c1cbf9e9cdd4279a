/*
 * Runs a loading scene that loads a named scene in the background and waits for the player before
 * switching to it. StartLoading stores the target name statically and opens scene index 1. That
 * scene's instance reads the name in Start and begins an async load with activation held back.
 * OnGUI draws a black bar with a white fill in proportion to progress. At progress 0.9 it shows a
 * Continue button that allows activation.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	Texture2D emptyProgressBar;
	Texture2D fullProgressBar;

	//changed Vector2 to floats because I didnt need to use vectors
	float emptyLoadingBarWidth = 0;
	float emptyLoadingBarHeight = 0;
	
	static string levelName;

	float fullLoadingBarWidth = 0;
	float fullLoadingBarHeight = 0;	
	float fullLoadingBarMarginMultiplier = 0;
	float marginFromBottom = 0;
	float fullToEmptyMultiplier = 0; //full = x% of the size of the empty loading bar

	AsyncOperation async = null;
	
	public static void StartLoading (string nextlevelName) {
		// LoadLevel takes effect at the end of the frame, so levelName is set before the loading
		// scene's Start reads it.
		Application.LoadLevel (1); //loading scene
		levelName = nextlevelName;
	}
	
	void Start(){
		fullProgressBar = Texture2D.whiteTexture; //we'll color only the full bar with desirable color
		emptyProgressBar = Texture2D.blackTexture;
		
		emptyLoadingBarWidth = 300;
		emptyLoadingBarHeight = 40;
		marginFromBottom = 10;
		
		fullToEmptyMultiplier = 0.7f;
		
		// With a 300×40 outer bar and 0.7, the fill area is 210×28.
		fullLoadingBarWidth = emptyLoadingBarWidth * fullToEmptyMultiplier;
		fullLoadingBarHeight = emptyLoadingBarHeight * fullToEmptyMultiplier;
		
		// (1 − 0.7) / 2 = 0.15 of the outer height is left above and below the fill: 0.15 × 40 = 6
		// pixels.
		fullLoadingBarMarginMultiplier = (1-fullToEmptyMultiplier)/2;
		
		StartCoroutine ("load");
	}
	
	IEnumerator load() {
		Debug.LogWarning ("ASYNC LOAD STARTED - DO NOT EXIT PLAY MODE UNTIL SCENE LOADS... UNITY WILL CRASH");
		async = Application.LoadLevelAsync (levelName);
		// With activation off, progress stops at 0.9 and the operation does not finish, so the
		// coroutine waits until Continue sets this to true.
		async.allowSceneActivation = false;
		yield return async;
	}
	
	void OnGUI() {
		GUI.DrawTexture (new Rect(centerX(emptyLoadingBarWidth), bottomY(emptyLoadingBarHeight), emptyLoadingBarWidth, emptyLoadingBarHeight), emptyProgressBar);

		if (async != null) {
			// 0.9 is where progress stops while activation is held, so reaching it means the load
			// itself is complete.
			if(async.progress < 0.9f){
				drawLoadingBar (async.progress);
			}else {
				float btn_width = 75;
				float btn_height = 25;
				
				if(GUI.Button(new Rect( centerX(btn_width), bottomY(emptyLoadingBarHeight) - emptyLoadingBarHeight, btn_width, btn_height), "Continue")){
					Debug.Log ("Leaving Loading Screen");
					async.allowSceneActivation = true; //leaving loading screen
				}
				drawLoadingBar (1.0f);
			}
		}
	}
	
	void drawLoadingBar(float currentProgress){
		GUI.DrawTexture (new Rect(centerX(emptyLoadingBarWidth), bottomY(emptyLoadingBarHeight), emptyLoadingBarWidth, emptyLoadingBarHeight), emptyProgressBar);
		// The fill's left edge is centred for its full 210 width and grows right, so at progress
		// 0.5 it spans 105 pixels. Vertically, bottomY(28) − 6 gives Screen.height − 44, which is
		// 6 pixels inside the outer bar's top at height − 50.
		GUI.DrawTexture (new Rect(centerX (fullLoadingBarWidth),bottomY(fullLoadingBarHeight) - fullLoadingBarMarginMultiplier*emptyLoadingBarHeight, fullLoadingBarWidth*currentProgress, fullLoadingBarHeight), fullProgressBar);
	}
	
	private float centerX(float item_width){
		// Screen.width / 2 is integer division: a width of 801 gives 400 before half the item
		// width is subtracted.
		return Screen.width / 2 - item_width/2;
	}
	
	private float bottomY(float item_height){
		return Screen.height - item_height - marginFromBottom;
	}
}
