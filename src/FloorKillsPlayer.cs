/*
 * Resets any Player touching this trigger to where the Player started, and destroys any Bouncer
 * touching it.
 */
using UnityEngine;

public class FloorKillsPlayer : MonoBehaviour {

	private Vector2 respawn;

	// Use this for initialization
	void Start () {
		respawn = GameObject.Find ("Player").GetComponent<Rigidbody2D>().position;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D spaceman){
		if (spaceman.tag == "Player") {
			spaceman.GetComponent<Rigidbody2D>().position = respawn;
			// Zeroes horizontal motion and replaces any fall speed with a fixed downward push.
			spaceman.GetComponent<Rigidbody2D>().velocity = new Vector2 (0, -5);
		}
		if (spaceman.tag == "Bouncer") {
				Destroy(spaceman.gameObject);
		}
	}
}
