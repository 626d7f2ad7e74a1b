using UnityEngine;
using UnityEngine.UI;
using Leap;

/// <summary>
/// Hover-to-click pointer driven by the tracker's frontmost pointable. Holding over a button for
/// waitTime triggers it, and the orb shrinks as the hold goes on.
/// </summary>
public class GameCursor : MonoBehaviour {
	public RectTransform play;
	public RectTransform menu;

	public float waitTime;
	public bool fadeOut;
	public GameObject black;
	public GameObject ui;
	public bool align;
	
	private float delayTime; // Amount of time pointer has hovered
	private string button = string.Empty; // Which button has been pressed
	private Vector3 pointer; // Position of the pointer
	private float multiplier; // Helper variable: empirically defined tracking ability
	private bool fadeComplete; // Has the screen fully faded out? Move to the scene...
	private Controller controller;
	private float size; // Size of the cursor relative to the hovering time
	public bool isPaused; // Game is paused, change behaviour
	
	// Use this for initialization
	void Start () {
		Screen.showCursor = false;
		align = false;
		fadeOut = false;
		controller = new Controller();
	}
	
	// If the point is over a button, return true and perform an action if it's been held long enough
	bool overButton(RectTransform button) {
		Vector3[] v = new Vector3[4];
		button.GetWorldCorners(v);
		if (pointer != Vector3.zero && transform.position.x > v[0].x && transform.position.x < v[2].x
		    && transform.position.y > v[0].y && transform.position.y < v[2].y) {
			delayTime += Time.deltaTime;
			return true;
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () {
		isPaused = GameObject.Find("Spawner").GetComponent<Pause>().paused;
		fadeComplete = black.GetComponent<Fader>().fadeComplete;
		// Integer division: a 1000-pixel-wide screen gives 166.
		multiplier = Screen.width/6;

		// Set buttons
		if (overButton(play) && !align) {
			if (delayTime >= waitTime) {
				delayTime = 0;
				if (!isPaused) {
					fadeOut = true;
				} else {
					ui.SetActive(true);
					GameObject.Find("Spawner").GetComponent<Pause>().onUnpause();
					align = true;
					delayTime = 0;
				}								
				button = "Game";
			}
		} else if (overButton(menu) && !align) {
			if (delayTime >= waitTime) {
				delayTime = 0;
				button = "Menu";
				fadeOut = true;
			}
		} else {
			// Leaving both buttons resets the hold, so the hover must be continuous.
			delayTime = 0;	
		}

		// Application
		if (fadeComplete) {
			// Loads the scene named by button. While paused, only Menu leaves the scene.
			if (!isPaused || button == "Menu") {
				Application.LoadLevel(button);
			} else if (isPaused && button == "Game") {
				GameObject.Find("Spawner").GetComponent<Pause>().paused = false;
			}
		}

		// Get leap motion pos
		if (controller.IsConnected) {
			// The pointer keeps its last value while disconnected.
			pointer = new Vector3(controller.Frame().Pointables.Frontmost.TipPosition.x, 
				controller.Frame().Pointables.Frontmost.TipPosition.y, 
				controller.Frame().Pointables.Frontmost.TipPosition.z);
		}
		
		// Reset the size of the orb
		size = (multiplier/3) * ((waitTime - delayTime)/ waitTime); 
		// The orb shrinks linearly with the hold: with multiplier 320 and half the wait elapsed,
		// size is 320/3 × 0.5 ≈ 53.
		if (pointer != Vector3.zero && !fadeOut) {
			// Make sure the cursor is visible
			if (!GetComponent<Image>().enabled)
				GetComponent<Image>().enabled = true;

			// If in main gameplay, clamp the image to the screen
			if (!align) {
				// Tip position is scaled by multiplier/40. The clamp keeps the orb's centre within
				// the screen.
				gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 
				 	Mathf.Clamp(pointer.x*multiplier/40 + Screen.width/2 - size/2, -size/2, Screen.width - size/2), size);
				gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 
					Mathf.Clamp(pointer.y*multiplier/40 - Screen.height - (size/2), -size/2, Screen.height - size/2), size);	
			// If in menu alignment, center in X and set Y to current vertical height
			} else {
				// During alignment the orb follows the height Movement would give the ship, so the
				// player can see how far off it is.
				gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 
                     Screen.width/2 - size/2, size);
				gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 
                     Mathf.Clamp(GameObject.Find("Main Camera").GetComponent<Camera>().WorldToScreenPoint(new Vector3(0, GameObject.Find("Player").GetComponent<Movement>().Vertical())).y - (size / 2), - size / 2, Screen.height - size / 2), size);
			}
		} else {
			GetComponent<Image>().enabled = false;
		}
	}
}
