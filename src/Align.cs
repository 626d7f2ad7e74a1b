using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the alignment orb while resuming from a pause, and ends the pause once the pointer's
/// mapped height matches the ship's.
/// </summary>
public class Align : MonoBehaviour {
	public GameObject leap;
	private bool align;
	private Vector3 point;
	private float size;
	private float vertical;
	
	// Update is called once per frame
	void Update () {
		// Set align menu
		if (!align && leap.GetComponent<GameCursor>().align) { 
			// Reset the size of the orb
			GetComponent<Image>().enabled = true;
			size = Screen.height;
			
			// Convert the player ship's position to screen coords
			point = GameObject.Find("Main Camera").GetComponent<Camera>().WorldToScreenPoint(GameObject.Find("Player").transform.position);

			// Offsetting by half the size centres the orb on the ship's screen height.
			gameObject.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, point.y - (size / 2), size);	
		
		//Align movement 
		} else if (align) {
			vertical = GameObject.Find("Player").GetComponent<Movement>().Vertical();
			// The tolerance is 0.05 world units, so a ship at 1.0 accepts any pointer height from
			// 0.95 to 1.05.
			if (vertical >= GameObject.Find("Player").transform.position.y - 0.05f && vertical <= GameObject.Find("Player").transform.position.y + 0.05f) {
				leap.GetComponent<GameCursor>().align = false;
				GameObject.Find("Spawner").GetComponent<Pause>().onAlign();
				GetComponent<Image>().enabled = false;
			}
		}
		// Remembered so the setup branch runs only on the frame alignment switches on.
		align = leap.GetComponent<GameCursor>().align;
	}
}
