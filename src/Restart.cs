/*
 * Drives the status text: fades a Get Ready! message over the first three unpaused seconds, then
 * on death shows the replay and menu buttons and the cursor, with either a new highscore or the
 * final and stored scores.
 */
using UnityEngine;
using UnityEngine.UI;
using Leap;

public class Restart : MonoBehaviour {

	private Text restartMessage;
	private Movement playerMovement;
	private float time;
	public GameObject replayButton;
	public GameObject menuButton;
	public GameObject highscoreText;
	public GameObject cursor;
	public Score finalScore;

	private bool isPaused;
	private bool died; // So that the death stuff only does once
	// Use this for initialization
	void Start () {
		finalScore = GameObject.FindWithTag("Score").GetComponent<Score>();
		replayButton.SetActive(false);
		menuButton.SetActive(false);
		highscoreText.SetActive(false);
		time = 0;
		restartMessage = GetComponent<Text>();
		restartMessage.text = "Get Ready!";
		playerMovement = GameObject.FindWithTag("Player").GetComponent<Movement>();
	}
	
	// Update is called once per frame
	void Update () {
		isPaused = GameObject.Find("Spawner").GetComponent<Pause>().paused;
		// Alpha falls linearly with time; e.g. at 1.5 s the text is half transparent, and it
		// reaches zero at 3 s.
		if (restartMessage.text == "Get Ready!" && !isPaused)
			restartMessage.color = Color.Lerp(new Color(0.75f, 0.75f, 0.75f, 1), new Color(0.75f, 0.75f, 0.75f, 0), time/3);
		if (!isPaused) {
			time += Time.deltaTime;
		}
		if (time >= 3 && restartMessage.text == "Get Ready!") { // Stop the Get Ready! message
			restartMessage.text = string.Empty;
			restartMessage.color = new Color(0.75f, 0.75f, 0.75f, 1);
		}
		if (playerMovement.isDead && !died) { // Start the death screen
			replayButton.SetActive(true);
			menuButton.SetActive(true);
			cursor.SetActive(true);
			// A strictly greater score is needed; a tie shows the final score alongside the stored
			// highscore.
			if (PlayerPrefs.GetFloat("highscore") < finalScore.scoreValue) {
				restartMessage.text = "New Highscore: "+ finalScore.scoreValue;
				PlayerPrefs.SetFloat("highscore", finalScore.scoreValue);
			} else {
				highscoreText.SetActive(true);
				restartMessage.color = new Color(0.75f, 0.75f, 0.75f, 1);
				restartMessage.text = "Final Score: " + finalScore.scoreValue;
				highscoreText.GetComponent<Text>().text = "Highscore: " + PlayerPrefs.GetFloat("highscore");
			}
			died = true;
		}

		// For the first three seconds of an unpaused, living run, the message is forced back to
		// Get Ready! every frame.
		if (time <= 3 && !isPaused && !playerMovement.isDead) {
			restartMessage.text = "Get Ready!";
		}
		
		// Paused text stays fully opaque; once unpaused, a leftover Game Paused label is cleared.
		if (isPaused) {
			restartMessage.color = new Color(0.75f, 0.75f, 0.75f, 1);
		} else if (!isPaused && restartMessage.text == "Game Paused") {
			restartMessage.text = string.Empty;
		}
	}
}
