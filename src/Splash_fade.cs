using UnityEngine;
using UnityEngine.UI;

public class Splash_fade : MonoBehaviour {

	/// <summary>
	///  @waitTime - Time in seconds the logo is shown
	///  @fadeTime - Time in seconds the logo takes to fade
	/// </summary>
	public float waitTime;
	public float fadeTime;
	
	void Start () {
		Screen.showCursor = false;
	}
	
	void Update () {
		// Alpha climbs from 0 to 1 over fadeTime after the logo's hold, darkening to black.
		if (Time.time >= fadeTime + waitTime)	// If Logograph has been shown, fade over
			this.GetComponent<Image>().color = new Color(0,0,0, ((Time.time - fadeTime -waitTime) / fadeTime));
		else if (Time.time < fadeTime)			// If Logograph has not been shown, fade in
			this.GetComponent<Image>().color = new Color(0,0,0, (fadeTime - Time.time) / fadeTime);
		// Time.time counts from startup, so the timings hold only if this is the first scene.
		if (Time.time > 2 * fadeTime + waitTime || Input.GetButton("Cancel") || Input.GetButton("Submit")) {	// If logograph has been shown, or either cancel key or submit key is pressed, load Menu
			GameObject.Find("Canvas/Loading").GetComponent<Text>().enabled = true;
			Application.LoadLevel("Menu");
		}
	}
	
}
