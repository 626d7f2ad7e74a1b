/*
 * Scrolls an object left each frame at the speed read from the GameController's menuSpawner, gives
 * it a random depth at start, and destroys it once x reaches -18.
 */
using UnityEngine;

public class menuPlacement : MonoBehaviour {

	private float height;
	private float startTime;
	private float speed;
	void Start () {
		transform.position = new Vector3(transform.position.x, transform.position.y, Random.Range(-0.3f, 0.3f));

	}
	
	// Update is called once per frame
	void Update () {
		speed = GameObject.FindWithTag ("GameController").GetComponent<menuSpawner> ().speed;
		transform.position = new Vector3 (transform.position.x - speed * Time.deltaTime, transform.position.y, transform.position.z);
		if (transform.position.x <= -18)
						Destroy (gameObject);
	}
}
