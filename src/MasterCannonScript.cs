using UnityEngine;

/// <summary>
/// Sits on the object tagged MasterScript: ghosts the level's cannons together, keeps their ghost
/// layout at the last checkpoint for a respawn, and hands a click on to the cannons.
/// </summary>
public class MasterCannonScript : MonoBehaviour {
    private CannonControls[] cannons;
    private bool[] checkpointedGhosts;

    void Start ()
    {
        cannons = FindObjectsOfType<CannonControls>();
        checkpointedGhosts = new bool[cannons.Length];
        TriggeredCheckpoint();
    }

    void Update ()
    {
        //Only the cannon holding the player acts on it
        if(Input.GetMouseButtonDown(0)) {
            foreach(CannonControls cannon in cannons) cannon.clickedShoot = true;
        }
    }

    public void ToggleGhostedAll() {
        foreach(CannonControls cannon in cannons) cannon.ToggleGhosted();
    }

    public void ToggleGhostedAutos() {
        foreach(CannonControls cannon in cannons) {
            if(cannon.isAutomatic) cannon.ToggleGhosted();
        }
    }

    public void ToggleGhostedManuals() {
        foreach(CannonControls cannon in cannons) {
            if(!cannon.isAutomatic) cannon.ToggleGhosted();
        }
    }

    public void TriggeredCheckpoint() {
        for(int i = 0; i < cannons.Length; i++) checkpointedGhosts[i] = cannons[i].isGhosted;
    }

    public void RestoreCheckpointedState() {
        for(int i = 0; i < cannons.Length; i++) {
            if(cannons[i].isGhosted != checkpointedGhosts[i]) cannons[i].ToggleGhosted();
        }
    }
}
