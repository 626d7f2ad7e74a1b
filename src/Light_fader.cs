/*
 * Dims this light along a parabola, from about 0.41 to zero, over fifteen seconds of unpaused,
 * living play, then deactivates the object.
 */
using UnityEngine;

public class Light_fader : MonoBehaviour {
	private float time;
	private bool isPaused;
	private bool isDead;

	// Use this for initialization
	void Start () {
		time = 0;
	}
	
	// Update is called once per frame
	void Update () {
		isPaused = GameObject.Find("Spawner").GetComponent<Pause>().paused;
		isDead = GameObject.Find("Player").GetComponent<Movement>().isDead;
		if (!isPaused && !isDead) {
			time += Time.deltaTime;
		}
		if (time <= 15) {
			light.intensity = ((Mathf.Pow(time - 15, 2)))/550;
		} else {
			gameObject.SetActive(false);
		}
	}
}
