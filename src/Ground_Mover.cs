using UnityEngine;

public class Ground_Mover : MonoBehaviour {

	private float speed;
	private Movement playerMovement;
	
	// Use this for initialization
	void Start () {
		playerMovement = GameObject.FindWithTag("Player").GetComponent<Movement>();
	}
	
	// Update is called once per frame
	void Update () {
		// Read every frame so it follows the Spawner's speed ramp.
		speed = GameObject.FindWithTag("GameController").GetComponent<Spawner>().speed;

		// Move off the screen
		if (!playerMovement.isDead) { 
			// Stops only on death, not on pause.
			transform.position = new Vector3(transform.position.x - speed * Time.deltaTime,
			                                 transform.position.y, transform.position.z);
		}

		// Destroy once it is off the screen
		if (transform.position.x <= -50) 
			Destroy (gameObject);
	}
}
