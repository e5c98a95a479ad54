using UnityEngine;

public class ChangeLevel : MonoBehaviour {
	/// <summary>
	/// An empty public constructor; Unity creates the component itself.
	/// </summary>
	public ChangeLevel() {}	//We do not use the constructor
	public void ChangeToScene(string sceneToChangeTo) {
		// Loads the scene by name, for use from UI events.
		Application.LoadLevel(sceneToChangeTo);
    }
}
