/*
 * Owns the paused flag that other scripts poll every frame, and runs the pause cycle: onPause dims
 * the screen and freezes spawning, background, light and music; onUnpause relabels the buttons and
 * asks GameCursor to align; onAlign restores play once the pointer height matches the ship.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pause : MonoBehaviour {
	public bool paused;
	private bool isDead;
	public GameObject black;
	public GameObject player;
	public GameObject resume; // After a pause, these appear and alignment is set
	public GameObject menu;
	public GameObject leap;
	public GameObject ui;

	private Color gray = new Color(0, 0, 0, 0.4f);

	private bool connected;

	// Use this for initialization
	void Start () {
		paused = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Tracker connection is inferred from the Leap notice texture: any color other than fully
		// transparent black counts as disconnected.
		if (GameObject.Find("PluginLeapNotice").GetComponent<GUITexture>().color != new Color(0, 0, 0, 0)) {
			connected = false;
		} else if (GameObject.Find("PluginLeapNotice").GetComponent<GUITexture>().color == new Color(0, 0, 0, 0)) {
			connected = true;
		}

		isDead = player.GetComponent<Movement>().isDead;	
		// A disconnect auto-pauses a live run, and the menu UI stays hidden until the tracker reconnects.
		if (!connected && !paused && !isDead) {
			ui.SetActive(false);
			onPause();
		} else if (connected && paused) {
			ui.SetActive(true);
		} else if (!connected && paused) {
			ui.SetActive(false);
		}

		// Cancel toggles pause only while the tracker is connected, and never pauses after death.
		if (Input.GetButtonDown("Cancel") && !paused && !isDead && connected) {
			onPause();
		} else if (Input.GetButtonDown("Cancel") && paused && connected) {
			onUnpause();
		}
	}

	public void onPause() {
		ui.SetActive(true);
		paused = true;
		// A translucent black overlay dims the scene instead of the fade-in's opaque black.
		black.GetComponent<Image>().color = gray;
		resume.SetActive(true);
		menu.SetActive(true);
		leap.SetActive(true);
		// Disabling Spawner stops its Update, so no new obstacles or speed increases occur while
		// paused.
		GetComponent<Spawner>().enabled = false;
		GameObject.Find("Background").GetComponent<Background>().enabled = false;
		GameObject.Find("Canvas/Ready").GetComponent<Text>().text = "Game Paused";
		GameObject.Find("Canvas/Restart/Text").GetComponent<Text>().text = "Resume";
		GameObject.Find("Canvas/ToMenu/Text").GetComponent<Text>().text = "Quit to\nMenu";
		if (GameObject.Find("Daylight") != null) {
			GameObject.Find("Daylight").GetComponent<Light_fader>().enabled = false;
		}
		GameObject.Find("Music(Clone)").GetComponent<DontDestroy>().pause = true;
		GameObject.Find("Music(Clone)").audio.Pause();
	}

	public void onUnpause() {
		GameObject.Find("Canvas/Restart/Text").GetComponent<Text>().text = "Play Again";
		GameObject.Find("Canvas/ToMenu/Text").GetComponent<Text>().text = "Main Menu";
		resume.SetActive(false);
		menu.SetActive(false);
		// paused stays true here; play resumes only when alignment completes and Align calls
		// onAlign.
		leap.GetComponent<GameCursor>().align = true;
		GameObject.Find("Canvas/Ready").GetComponent<Text>().text = "Align pointer to resume";
	}

	public void onAlign() {
		paused = false;
		GameObject.Find("Canvas/Ready").GetComponent<Text>().text = string.Empty;
		GetComponent<Spawner>().enabled = true;
		black.GetComponent<Image>().color = new Color(0, 0, 0, 0);
		GameObject.Find("Background").GetComponent<Background>().enabled = true;
		leap.SetActive(false);
		if (GameObject.Find("Daylight") != null) {
			GameObject.Find("Daylight").GetComponent<Light_fader>().enabled = true;
		}
		GameObject.Find("Music(Clone)").GetComponent<DontDestroy>().pause = false;
		// Music restarts only when the stored music preference is 0.
		if (PlayerPrefs.GetInt("music") == 0) {
			GameObject.Find("Music(Clone)").audio.Play();
		}
	}
}
