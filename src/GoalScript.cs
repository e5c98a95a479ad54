using UnityEngine;

public class GoalScript : MonoBehaviour {

	public string NextLevel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D spaceman){
		if (spaceman.tag == "Player") {
			// NextLevel must name a scene in the build, or loading fails.
			Application.LoadLevel (NextLevel);
		}
	}
}
