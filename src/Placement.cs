using UnityEngine;

public class Placement : MonoBehaviour {

	public Transform player;
	
	private float height;
	private float startTime;
	private float speed;
	private Movement playerMovement;
	private bool isPaused;
	
	// Use this for initialization
	void Start () {
		// Overrides any value assigned in the inspector.
		player = GameObject.FindWithTag("Player").transform;
		playerMovement = GameObject.FindWithTag("Player").GetComponent<Movement>();
		// Random depth offset within ±0.3.
		transform.position = new Vector3(transform.position.x, transform.position.y, Random.Range(-0.3f, 0.3f));
	}
	
	// Update is called once per frame
	void Update () {
		isPaused = GameObject.Find("Spawner").GetComponent<Pause>().paused;
		speed = GameObject.FindWithTag("GameController").GetComponent<Spawner>().speed;
		// The entire environment object(the background object) moves off the screen
		if (!playerMovement.isDead && !isPaused) { 
			// Freezes on pause and on death. Speed is re-read so it tracks the Spawner's ramp.
			transform.position = new Vector3(transform.position.x - speed * Time.deltaTime,
			                                 transform.position.y, transform.position.z);
		}

		// This gets destroyed
		if (transform.position.x <= -25) 
			Destroy (gameObject);
	}
}
