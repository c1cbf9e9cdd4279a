/*
 * As long as fade is set and fadeDone is not, every FadeDoor destroys itself.
 */
using UnityEngine;

public class FadeDoor : MonoBehaviour {
	public static bool fade = false;
	public static bool fadeDone;
	
	void Update () {
		if (fade && !fadeDone) {
			Destroy(gameObject);
		}
	}
}
