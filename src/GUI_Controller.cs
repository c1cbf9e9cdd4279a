/*
 * Fades one text message in and out at the bottom centre of the screen. Other scripts set the text
 * and visibility through the two setters. OnGUI moves alpha toward 1 or 0 at 0.5 per second, so a
 * full fade takes about two seconds.
 */
using UnityEngine;
 
public class GUI_Controller : MonoBehaviour {

	private bool showMsg;
	private Rect textArea;
	private GUIStyle style;
	private Color textColor;

	private string message = string.Empty;
	private int w = 550;
	private int h = 1200;
	
	void Awake() {
		style = new GUIStyle();
		style.alignment = TextAnchor.MiddleCenter;
		style.fontSize = 36;
		style.wordWrap = true;
		textColor = Color.white;
		textColor.a = 0;
		// Built once from the screen size at Awake: 500 by 50, centred, 100 pixels above the
		// bottom.
		textArea = new Rect((Screen.width - 500)/2, Screen.height - 100, 500, 50);
	}
	
	void Update() {
	}
	
	void OnGUI() {
		if(showMsg) {
			if(textColor.a <= 1) {
				textColor.a += 0.5f * Time.deltaTime;
			}
		} else {
			if(textColor.a > 0) {
				textColor.a -= 0.5f * Time.deltaTime;
			}
		}
		style.normal.textColor = textColor;
		GUI.Label(textArea, message, style);
	}
	
	public void setShowMsg(bool show) {
		showMsg = show;
	}
	
	public void setMessage(string msg) {
		message = msg;
	}
}
