/*
 * Routes a pointer press to the pause menu, pausing or resuming by this object's name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemScript : MonoBehaviour, IPointerDownHandler {
    //Use me kindly
    PauseMenu pauseScript;

	void Start () {
        pauseScript = GameObject.Find("PauseMenu").GetComponent<PauseMenu>();
    }

	public void OnPointerDown(PointerEventData eventData) {
	    // A press on an object with any other name does nothing.
	    if(gameObject.name == "Pause") {
	        pauseScript.Pause();
	    } else if(gameObject.name == "Button") {
	        pauseScript.Resume();
	    }
	}
}
