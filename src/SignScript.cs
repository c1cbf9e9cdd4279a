/*
 * Shows a sign prompt when Cubie enters a sign's trigger, and R toggles the sign's full text.
 * Entering activates the canvas and sets the prompt and sign text. Update then fades the prompt
 * image and text in by 0.2 alpha per frame. After exit it fades them out and deactivates the
 * canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignScript : MonoBehaviour {
	public GameObject SignCanvas;
	public GameObject SignHelp;
	public Text SignHelpText;
	public GameObject SignText;
	public Text SignTextText;

	public string thisText;

	public AudioSource audio;

	/// <summary>
	/// Only the sign Cubie is at brings the panels up; the static flags are shared by every sign,
	/// so one sign's enter or exit affects all of them.
	/// </summary>
	private bool bringPanel = false;
	private static bool hidingPanel = false;
	private bool textPanelUp = false;

	private static bool canvasUp = false;

	void OnTriggerEnter(Collider other){
		if(other.name.Equals("Cubie")){
			bringPanel = true;
			hidingPanel = false;
			canvasUp = true;
			SignCanvas.SetActive(true);

			SignHelpText.text = "Press 'R' to read the sign.";

			SignTextText.text = thisText;
		}
	}

	void OnTriggerExit(Collider other){
		if(other.name.Equals("Cubie")){
			bringPanel = false;
			hidingPanel = true;
			canvasUp = false;
			SignText.SetActive(false);
			textPanelUp = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(bringPanel){
			if(SignHelp.GetComponent<Image>().color.a < 1){
				Color helpColor = SignHelp.GetComponent<Image>().color;
				// The step is per frame, not per second: five frames take alpha from 0 to 1, so
				// fade time depends on frame rate.
				SignHelp.GetComponent<Image>().color = new Color(helpColor.r, helpColor.g, helpColor.b, helpColor.a + 0.2f);
				Color textColor = SignHelpText.color;
				SignHelpText.color = new Color(textColor.r, textColor.g, textColor.b, textColor.a + 0.2f);
			}

			if(Input.GetKeyDown (KeyCode.R)){
				// Flipping both together keeps SignText's active state and textPanelUp in step;
				// leaving the trigger resets both to hidden.
				SignText.SetActive(!textPanelUp);
				textPanelUp = !textPanelUp;
				if(textPanelUp){
					SignHelpText.text = "Press 'R' to stop reading the sign.";
				} else {
					SignHelpText.text = "Press 'R' to read the sign.";
				}
			}

			SignCanvas.SetActive(canvasUp);
		} if(hidingPanel){
			if(SignHelp.GetComponent<Image>().color.a > 0){
				Color helpColor = SignHelp.GetComponent<Image>().color;
				SignHelp.GetComponent<Image>().color = new Color(helpColor.r, helpColor.g, helpColor.b, helpColor.a - 0.2f);
				Color textColor = SignHelpText.color;
				SignHelpText.color = new Color(textColor.r, textColor.g, textColor.b, textColor.a - 0.2f);
			} else {
				// The canvas turns off only once the fade reaches zero, and stays on if another
				// sign has since set canvasUp true.
				SignCanvas.SetActive (canvasUp);
			}
		}
	}
}
