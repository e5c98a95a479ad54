using UnityEngine;

/// <summary>
/// Stops time, the cannons and the movers while its children, the menu's buttons, are shown.
/// </summary>
public class PauseMenu : MonoBehaviour {

    void Start ()
    {
        SetPaused(false);
    }

    public void Pause() {
        Time.timeScale = 0;
        SetPaused(true);
    }

    public void Resume() {
        Time.timeScale = 1;
        SetPaused(false);
    }

    void SetPaused(bool paused) {
        foreach(CannonControls cannon in FindObjectsOfType<CannonControls>()) cannon.isPaused = paused;
        foreach(ABMoveScript mover in FindObjectsOfType<ABMoveScript>()) mover.isPaused = paused;
        foreach(Transform child in transform) child.gameObject.SetActive(paused);
    }
}
