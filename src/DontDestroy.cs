/*
 * Keeps this object's audio alive across level loads and lets the M key pause or resume it unless
 * pause is set, storing 1 in "music" when paused.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour {
	
	public bool pause;
	
    void Start() {
		// Music persistence between levels
        DontDestroyOnLoad(this.gameObject);
		if (PlayerPrefs.GetInt("music") != 0)
			audio.Pause ();
    }

    void Update() {
		// Toggle main menu music
        if (Input.GetKeyDown("m") && !pause) {
            if (audio.isPlaying) {
                audio.Pause();
				PlayerPrefs.SetInt("music", 1);
            } else {
                audio.Play();
				PlayerPrefs.SetInt("music", 0);
            }
        }
    }
}
