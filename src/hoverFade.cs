/*
 * Shows the stored highscore on start, then each frame tints its button lighter while the mouse
 * RectTransform's position lies strictly inside the button's world-space rectangle, and greyer
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class hoverFade : MonoBehaviour {

	public RectTransform mouse;
	private Color normal = new Color(0.5f, 0.50f, 0.50f, 0.8f);
	private RectTransform button;
	private float time;
	private Color highlighted = new Color(0.7f, 0.7f, 0.7f, 1.0f);
	void Start () {
		button = gameObject.GetComponent<RectTransform> ();
		time = 0f;
		GameObject.Find ("Canvas/Highscore").GetComponent<Text> ().text = "Highscore: " + PlayerPrefs.GetFloat ("highscore");
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		Vector3[] corners = new Vector3[4];
		// GetWorldCorners fills bottom-left, top-left, top-right and bottom-right, so corners 0
		// and 2 give the minimum and maximum x and y.
		button.GetWorldCorners (corners);

		if (mouse.transform.position.x > corners[0].x && mouse.transform.position.x < corners[2].x && mouse.transform.position.y > corners[0].y && mouse.transform.position.y < corners[2].y)
						gameObject.GetComponent<Image> ().color = highlighted;
				else
						gameObject.GetComponent<Image> ().color = normal;
	}
}
