/*
 * Drives a UI image as a fingertip cursor for the main menu. Each frame it reads the frontmost
 * Leap pointable, positions and shrinks the image, and counts how long the cursor rests over a
 * button. Resting for waitTime on Play sets fadeOut and the level name, and the level loads once
 * the Fader on black reports fadeComplete. Instructions opens the about panel and turns the Quit
 * button into a back button, which closes it again.
 */
using UnityEngine;
using Leap;

public class LeapCursor : MonoBehaviour {

	Controller controller;
	public RectTransform play;
	public RectTransform instructions;
	public RectTransform quit;
	public float waitTime;
	public bool fadeOut;
	public GameObject black;
    public GameObject about;
	
	private float delayTime = 0.0f;
	private string button = string.Empty;
	private Vector3 pointer;
	private float multiplier;
	private bool fadeComplete;
    private bool inAbout=false;
    private float size;
	
	// Use this for initialization
	void Start () {
		Screen.showCursor = false;
		fadeOut = false;
		controller = new Controller ();
	}
	
	/// <summary>
	/// Hit-tests the cursor's own position, not the raw pointer, against the button's world
	/// rectangle. Each call that hits adds this frame's time to delayTime, so every such call
	/// counts.
	/// </summary>
	bool overButton(RectTransform button){
		Vector3[] o = new Vector3[4];
		button.GetWorldCorners(o);
		//o[0] = bottom left, o[1] = top left, o[2] = top right, o[3] = bottom right
		if ((pointer != Vector3.zero) && (o[0].x < transform.position.x) && (transform.position.x < o[2].x) && (o[0].y < transform.position.y) && (transform.position.y < o[2].y)){
			delayTime += Time.deltaTime;
			//what this does is increment the time that mouse stays over each button
			//if delayTime > some constant -> perform the action.
			return true;
		}
		return false;
	}

	// Update is called once per frame
	void Update () {
		fadeComplete = black.GetComponent<Fader> ().fadeComplete;
		// Integer division, so a 1000-pixel-wide screen gives 166.
		multiplier = Screen.width / 6; // more or less

		if(overButton(play) &&  !inAbout) {
			if(delayTime >= waitTime) {
				delayTime = 0;
				button = "Game";
				fadeOut = true;
			}
		}
		else if(!inAbout && overButton(quit)  ) {
			if(delayTime >= waitTime) {
				delayTime = 0;
				Debug.Log("Quit Game!    " + Time.time);
				Application.Quit();
			}

        }
        else if(overButton(instructions) && !inAbout) {
            if (delayTime >= waitTime) {
                inAbout = true;
                delayTime = 0;
                about.SetActive(true);
                GameObject.Find("Canvas/Quit/Text").GetComponent<UnityEngine.UI.Text>().text = "Back to Menu";
            }
        }
        else if (overButton(quit)  && inAbout) {
            if (delayTime >= waitTime) {
                inAbout = false;
                delayTime = 0;
                about.SetActive(false);
                GameObject.Find("Canvas/Quit/Text").GetComponent<UnityEngine.UI.Text>().text = "Quit";
            }
        }
		else {
			// Leaving every button resets the dwell, so time never carries over between buttons.
			delayTime = 0;
		}

		if (fadeComplete) {
			Application.LoadLevel (button);
		}

		if(controller.IsConnected) {
			pointer = new Vector3(controller.Frame().Pointables.Frontmost.TipPosition.x, controller.Frame().Pointables.Frontmost.TipPosition.y, controller.Frame().Pointables.Frontmost.TipPosition.z);
		}


		// The cursor shrinks as dwell grows: with multiplier 200 and waitTime 2 it is about 66.7
		// wide at rest, 33.3 after one second, and 0 when the action fires.
		size = multiplier / 3 * (waitTime - delayTime) / waitTime;
		
		// A zero pointer hides the cursor and also blocks button hits in overButton.
		if (pointer != Vector3.zero && !fadeOut) {
			if (!GetComponent<UnityEngine.UI.Image>().enabled) {
				GetComponent<UnityEngine.UI.Image> ().enabled = true;
			}
			gameObject.GetComponent<RectTransform> ().SetInsetAndSizeFromParentEdge (RectTransform.Edge.Left,
                    Mathf.Clamp(pointer.x * multiplier / 40 + Screen.width/2 - size / 2, -size / 2, Screen.width - size / 2),
					size);
			gameObject.GetComponent<RectTransform> ().SetInsetAndSizeFromParentEdge (RectTransform.Edge.Bottom,
                    Mathf.Clamp(pointer.y * multiplier / 40  - Screen.height - size / 2, -size / 2, Screen.height - size / 2),
					size);
		} else {
			GetComponent<UnityEngine.UI.Image> ().enabled = false;
		}
	}
}
