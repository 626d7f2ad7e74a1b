using UnityEngine;

public class CamController : MonoBehaviour {
	public Transform player; // Player Obj

	// Update is called once per frame
	void Update () {
		// Once Time.time passes 1, Lerp clamps, so y becomes the player's y/8.
		transform.position = new 
			Vector3(transform.position.x, 
			        Mathf.Lerp(transform.position.y/8, player.position.y/8, Time.time), 
			        transform.position.z);
	}
}
