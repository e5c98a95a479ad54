using UnityEngine;

/// <summary>
/// Both methods are empty; attaching this component changes no behaviour.
/// </summary>
public class TriggerPingScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
