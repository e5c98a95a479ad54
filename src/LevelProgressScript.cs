using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the Progress Bar: its x scale is the share of the level's checkpoints reached, each
/// counted once.
/// </summary>
public class LevelProgressScript : MonoBehaviour {
    private List<int> reachedCheckpoints = new List<int>();
    private int checkpointCount;

    void Start ()
    {
        foreach(CannonControls cannon in FindObjectsOfType<CannonControls>()) {
            if(cannon.isCheckpoint) checkpointCount++;
        }
        ShowProgress();
    }

    public void hitCheckpoint(int instanceId) {
        if(!reachedCheckpoints.Contains(instanceId)) reachedCheckpoints.Add(instanceId);
        ShowProgress();
    }

    void ShowProgress() {
        float share = checkpointCount == 0 ? 0 : (float)reachedCheckpoints.Count / checkpointCount;
        transform.localScale = new Vector3(share, transform.localScale.y, transform.localScale.z);
    }
}
