/*
 * Animates an enabled Text label as "Loading" plus zero to three dots, cycling each whole second,
 * then destroys itself once a level finishes loading.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour {

	private string dots = string.Empty;
	// Update is called once per frame
	void Update () {
		if(this.GetComponent<Text>().enabled){
			dots = string.Empty;
			for(int i = 0; i < Mathf.FloorToInt(Time.time) % 4; i++){
			dots +=".";
			}
			GetComponent<Text>().text = "Loading" + dots;
		}
	}
	void OnLevelWasLoaded(int level) {
		Debug.Log("Loaded:  " + Application.loadedLevel);
		Destroy(gameObject);
	}
}
