/*
 * Fades this object's material from sky to stone while the run is neither paused nor over.
 */
using UnityEngine;

public class Background : MonoBehaviour {
	private float time;
	private bool isPaused;
	private bool isDead;

	public Color stone = Color.gray;
	public Color sky;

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
			// Color.Lerp clamps t, so at 7.5 s the color is halfway and stone holds after 15 s.
			renderer.material.color = Color.Lerp(sky, stone, time/15);
		}
	}
}
