/*
 * Spawns cube pairs above and below a vertically drifting gap, pre-filling the course at start,
 * then adding a pair whenever movers have travelled half a unit at the current speed; the gap
 * narrows and speed rises as spawnNumber grows.
 */
using UnityEngine;
using Leap;

public class Spawner : MonoBehaviour {

	public GameObject cube;
	public float speed;
	private float lastSpawn;
	private float time;
	private Movement playerMovement;
	private float spawnNumber;
	private float position;
	private float between = 10;

	// Use this for initialization
	void Start () {
		playerMovement = GameObject.FindWithTag("Player").GetComponent<Movement>();
		lastSpawn = Time.time;
		time = Time.time;
		Screen.showCursor = false;

		// Get a few cubes out there
		for (float j = spawnNumber; j <= 12.5f; j += 0.5f) {
			position = 0;
			between = Mathf.Pow(spawnNumber, 2) / 48 - spawnNumber + 15 + Random.Range(-between/15, between/15);
            spawnCubes(j + 3);
        }
	}
	
	// Update is called once per frame
	void Update () {
		// Increase difficulty as score increases
		if (spawnNumber >= 60 && !playerMovement.isDead) {
			// After 60 spawns, speed grows each frame by 0.12/spawnNumber, e.g. 0.002 at the 60th.
			speed += 0.12f/spawnNumber;
		}
		if (Time.time >= time + 50/speed && !playerMovement.isDead) {
			time = Time.time;
		}

		// Spawn places along the scene
		if (Time.time > lastSpawn + 0.5/speed && !playerMovement.isDead) {
			position = Mathf.Clamp(position + Random.Range(-0.5f, 0.5f), -4.5f + between/2, 4.5f - between/2);
			between = 5 / Mathf.Pow((spawnNumber - 15), 0.45f) + 1.5f;
			spawnCubes(15.25f);
			lastSpawn = Time.time;
		}
	}

	void spawnCubes(float x) {
		Instantiate(cube, new Vector3(x, position + between/2 + 5, 0), Quaternion.identity);
        Instantiate(cube, new Vector3(x, position - between/2 - 5, 0), Quaternion.identity);
		spawnNumber++;
	}
}
