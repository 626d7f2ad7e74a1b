/*
 * Scores unpaused, living play time and displays it; on death it saves a higher score to
 * PlayerPrefs and blanks both score labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {
	public Text score;
	private Movement playerMovement;
	private float time;

	public float scoreValue;

	private bool isPaused;

	// Use this for initialization
	void Start () {
		playerMovement = GameObject.FindWithTag("Player").GetComponent<Movement>();
		score = GetComponent<Text>();
		time = 0;
		GameObject.Find("Canvas/HS").GetComponent<Text>().text = "Highscore: " + 
			PlayerPrefs.GetFloat("highscore");
	}
	
	// Update is called once per frame
	void Update () {
		isPaused = GameObject.Find("Spawner").GetComponent<Pause>().paused;
		if (!playerMovement.isDead && !isPaused) {
			time += Time.deltaTime;
			// Ten points per second, rounded; e.g. 4.26 s gives 43.
			scoreValue = Mathf.Round(time * 10);
			score.text = "Score: " + scoreValue;
		} else if (playerMovement.isDead) { 
			// This branch runs every frame after death; the comparison limits it to one write per
			// new record.
			if(PlayerPrefs.GetFloat("highscore") < scoreValue) { // Store a highscore if greater
				PlayerPrefs.SetFloat("highscore", scoreValue);
			}
			score.text = string.Empty;
			GameObject.Find("Canvas/HS").GetComponent<Text>().text = string.Empty;
		}
	}
}
