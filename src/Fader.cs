/*
 * Fades a full-screen Image from black to invisible over the first second, then back to black when
 * the linked cursor asks to fade out.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fader : MonoBehaviour {
	public Color black;
	public Color invis;
	public GameObject leapCursor;

	public bool fadeComplete;
	private bool fade;

	private float time;
	private float fadeTime;

	// Use this for initialization
	void Start () {
		time = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Either cursor type may sit on leapCursor; with neither, no fade-out is requested.
		if (leapCursor.GetComponent<LeapCursor>() != null) {
			fade = leapCursor.GetComponent<LeapCursor>().fadeOut;
		} else if (leapCursor.GetComponent<GameCursor>() != null) {
			fade = leapCursor.GetComponent<GameCursor>().fadeOut;
		} else {
			fade = false;
		}
		time += Time.deltaTime;
		if (time <= 1) {
			gameObject.GetComponent<Image>().color = Color.Lerp(black, invis, time);
		}

		// Fade Out
		if (fade && gameObject.GetComponent<Image>().color == invis) {
			fadeTime = time;
		}
		if (fade) {
			fadeTime += Time.deltaTime;
			gameObject.GetComponent<Image>().color = Color.Lerp(invis, black, fadeTime);
			// fadeComplete is only ever set true here; GameCursor reads it to load the next level.
			if (gameObject.GetComponent<Image>().color == black) {
				fadeComplete = true;
			}
		}
	}
}
