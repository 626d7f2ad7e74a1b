using UnityEngine;
using Leap;

public class Movement : MonoBehaviour {

	private Vector3 pointer;
	private bool isPaused;
	private Controller controller;
	public bool isDead;

	public GameObject explosion;

	// Use this for initialization
	void Start () {
		isDead = false; // Not dead by default
		transform.position = Vector3.zero; // Start at position 0, 0
		controller = new Controller();
	}
	
	// Update is called once per frame
	// Move the ship VERTICALLY around the screen based on the frontmost pointable
	void Update () {
		isPaused = GameObject.Find("Spawner").GetComponent<Pause>().paused;
		// Fetches the tip position of the leap motion's frontmost pointable.
		if (controller.IsConnected) {
			// Vector3.zero here means the pointer has never been tracked. Otherwise the last
			// reading is kept while disconnected.
			pointer = new Vector3(controller.Frame().Pointables.Frontmost.TipPosition.x, 
				controller.Frame().Pointables.Frontmost.TipPosition.y, 
				controller.Frame().Pointables.Frontmost.TipPosition.z);
		}
		if (pointer != Vector3.zero && !isDead && !isPaused) {
			// Ship height is clamped to ±4.75 world units.
			transform.position = 
				new Vector3(transform.position.x, Mathf.Clamp(Vertical(), -4.75f, 4.75f), transform.position.z);
		}
	}

	// Separated for align
	public float Vertical() {
		// Maps tip height to world y: 250 maps to 0 and every 25 is one unit, so 350 gives 4.
		// Unclamped, and Align relies on this.
		return (pointer.y - 250) / 25;
	}

	// When player dies, put up the death screen
	void OnTriggerEnter (Collider other) { 
		// Any trigger contact kills. Spawner, the movers, Score and Restart all poll isDead.
		isDead = true;
		Instantiate(explosion, transform.position, Quaternion.identity);
		GetComponent<MeshRenderer>().enabled = false; //Stops Rendering the player's body :O
	}
}
