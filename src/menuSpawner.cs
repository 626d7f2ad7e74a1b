/*
 * Fills the menu background with cube pairs that menuPlacement scrolls left, keeps one music
 * object present, and shows the UI only while the Leap notice texture is fully transparent. Update
 * adds a column at x 18 every 0.5/speed seconds.
 */
using UnityEngine;

public class menuSpawner : MonoBehaviour {

	public GameObject cube;
	private float lastSpawn;
	private float time;
	private float between = 5;
	private float spawnNumber;
	public float speed;
	private float position;
	private bool connected;
	public GameObject ui;
	public GameObject musicObject;
	void Start () {
		lastSpawn = Time.time;
		time = Time.time;
		// With spawnNumber at zero, i runs from 0 to 31.5 in half steps, giving 64 columns at x
		// -12 to 19.5.
		for (float i = spawnNumber; i <= 31.5f; i+=0.5f) {
			spawnCubes(i-12);
		}

		if (GameObject.Find ("Music(Clone)") == null)
						Instantiate (musicObject);
		if (GameObject.Find ("Music(Clone)").GetComponent<DontDestroy> ().pause == true && PlayerPrefs.GetInt("music") == 0) {
			GameObject.Find ("Music(Clone)").audio.Play ();
			GameObject.Find ("Music(Clone)").GetComponent<DontDestroy> ().pause = false;
		} else {
			GameObject.Find ("Music(Clone)").GetComponent<DontDestroy> ().pause = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (GameObject.Find ("PluginLeapNotice").GetComponent<GUITexture> ().color != new Color (0, 0, 0, 0) && connected) {
						connected = false;
						ui.SetActive (false);
				} else if (GameObject.Find ("PluginLeapNotice").GetComponent<GUITexture> ().color == new Color (0, 0, 0, 0) && connected == false) {
						connected = true;
						ui.SetActive (true);
				}
		if (Time.time >= time + 50 / speed)
						time = Time.time;

		if (Time.time > lastSpawn + .5 / speed) {
			
			spawnCubes(18);
			lastSpawn = Time.time;
		}
	}

	void spawnCubes(float x){
		// Position drifts by up to one per column and, with between at 5, is clamped to -2 to 2;
		// the pair then sits about 7.5 above and below it.
		position = Mathf.Clamp( position += Random.Range(-1f, 1f), -4.5f +between/2, 4.5f - between/2);
		Instantiate (cube, new Vector3(x,position+between/2+5 + Random.Range(-0.5f, 0.5f),0), Quaternion.identity);
		Instantiate (cube, new Vector3(x,position-between/2-5+ Random.Range(-0.5f, 0.5f),0), Quaternion.identity);
		spawnNumber++;
		}
}
