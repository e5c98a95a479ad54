using UnityEngine;

/// <summary>
/// Sits on the player, tracks the last cannon entered and the respawn cannon, and moves the player
/// back on respawn.
/// </summary>
public class CheckPointScript : MonoBehaviour {
    private GameObject playerObj;
    public GameObject respawnPosObj; //Cannon type

    private MasterCannonScript masterCannonScript;
    private CannonControls lastOccupiedCannonScript;
    private LevelProgressScript progressScript;
    //Has cannon controls update last occupied, which always triggers this
    //Reports to master cannon object that the master object needs to do its thing
    //--
    //THEN
    //Vasc hits D-R






    void Start ()
    {
        playerObj = GameObject.FindGameObjectWithTag("Player");
        // Until a checkpoint is hit, the respawn point is the player's own object.
        respawnPosObj = transform.gameObject;

        masterCannonScript = GameObject.FindGameObjectWithTag("MasterScript").GetComponent<MasterCannonScript>();
        progressScript = GameObject.Find("Progress Bar").GetComponent<LevelProgressScript>();

    }

    void OnTriggerEnter2D(Collider2D collidedWith) {
        if(collidedWith.tag == "Cannon") {  //Triggers only when cannon enters, doesn't do anything else
            // Only one cannon at a time is marked last occupied, so only it drives the camera.
            if(lastOccupiedCannonScript)//If there was a previous cannon we were briefly in
                lastOccupiedCannonScript.isLastOccupiedCannon = false;  //Tell it it ain't special no more

            lastOccupiedCannonScript = collidedWith.transform.GetComponent<CannonControls>();
            lastOccupiedCannonScript.isLastOccupiedCannon = true;
//if this is a checkpoint
            if(lastOccupiedCannonScript.isCheckpoint) {
                respawnPosObj = collidedWith.gameObject;
                masterCannonScript.TriggeredCheckpoint();
                // The instance id lets the progress bar tell checkpoints apart.
                progressScript.hitCheckpoint(collidedWith.gameObject.GetInstanceID());
            }
        }
    }

    /// <summary>
    /// Clears the camera lead, moves to the respawn cannon and zeroes velocity; throws if no cannon
    /// has been entered yet.
    /// </summary>
    public void MoveToRespawn() {   //CHEESEY CAMERA FIX, nice hack
        lastOccupiedCannonScript.ClearCameraFollow();
        this.transform.position = new Vector3(respawnPosObj.transform.position.x, 
            respawnPosObj.transform.position.y, transform.position.z);  //Go to the respawner
        // The flag makes the cannon skip its entry sound and reset the camera when the player
        // lands in it; before any checkpoint the respawn point is the player, not a cannon.
        CannonControls respawnCannon = respawnPosObj.GetComponent<CannonControls>();
        if(respawnCannon) respawnCannon.justRespawned = true;
        this.transform.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        masterCannonScript.RestoreCheckpointedState();
    }
}
