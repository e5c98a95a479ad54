/*
 * Loads the scene named by nextLoad, timeToLoad seconds after the object starts.
 */
using UnityEngine;

public class AutoLevel : MonoBehaviour {
	public string Level;
	public string nextLoad = "None";
	public float timeToLoad = 5f;
	
	void Start () { 
		Invoke("nextLevel", timeToLoad);
	}
	
	void nextLevel () {
		Application.LoadLevel(nextLoad);
	}

}
