using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthHandler : MonoBehaviour {

	private GameObject health_bar_obj;		// GameObject with Slider
	private GameObject health_fill;			// GameObject with Image
	private Slider health_bar_slider;		// Value representing player's HP
	private Image health_color;				// Reference for Fill Color
	private float max_player_health;		// Max HP value


	/// <summary>
	/// Expects objects named Health_Bar and Fill and one tagged Player carrying PlayerHandler.
	/// </summary>
	void Start () {
		health_bar_slider = GameObject.Find ("Health_Bar").GetComponent<Slider> ();
		health_color = GameObject.Find ("Fill").GetComponent<Image>();

		// Reference to PlayerHandler Script
		max_player_health = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerHandler> ().max_player_health;
	}
	
	void Update () {
		// HP leftover is lower than 25% max hp -> red
		if (health_bar_slider.value < 0.25f * max_player_health) {
			// Color components above 1 behave as full intensity.
			health_color.color = new Color (255, 0, 0);
		} 

		// HP leftover is higher than 25% max hp -> green
		if (health_bar_slider.value >= 0.25f * max_player_health) {
			health_color.color = new Color (0, 255, 0);
		}
	}
}
