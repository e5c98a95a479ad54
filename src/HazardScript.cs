using UnityEngine;

public class HazardScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}

	// when colliding with something, if it's the player, move him back to his respawn point
	void OnTriggerEnter2D(Collider2D collidedWith) {
		if (collidedWith.tag == "Player") {
			// The player object must carry CheckPointScript, otherwise this throws before the
			// sound plays.
			collidedWith.transform.GetComponent<CheckPointScript>().MoveToRespawn();
			GetComponent<AudioSource> ().Play();
		}
	}
}
