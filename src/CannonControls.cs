using UnityEngine;
using System.Collections;
/// <summary>
/// A launcher that holds the player, cycles through its enabled directions on a timer, fires the
/// player on click or after a short automatic delay, and leads the camera along the shot.
/// </summary>
public class CannonControls : MonoBehaviour {
    //Helper
    private const float adjustedBlack = 0.29411766f; //making the pivots easier to see, a little
    public float LaunchPower = 13.5f;
    public float SecondsWaitAtEachRotation = 5;
    public bool North = true;
    public bool isPaused;
    public bool justRespawned;
    public bool isAutomatic;
    public bool isCheckpoint;
    public bool clickedShoot;
    public float occupiedTransparency = 0.7f;
    public float ghostedTransparency = 0.4f;
    public bool isGhosted;

    public bool NorthEast;
    public bool East;
    public bool SouthEast;
    public bool South;
    public bool SouthWest;
    public bool West;
    public bool NorthWest;
    public CameraOffsetSelection  CameraSelection = CameraOffsetSelection.ToBeInitialized;
    public float cameraOffsetMagnitude = 5;

    //A small region will jiggle down and to the left or to the right not
    float jiggleAmount = 0.09f; //Number of degrees we go
    float timePercentBeforeJiggleDirSwap = 0.1f;
    float jiggleStartDelayPercent = 0.25f;  //When we start jiggling
    float miniBeenJigglingFor;

    float beenJigglingForSeconds;  //0 when we start jiggling, then positive
    bool jigglingCCW = true;
    private int CurrentDirection; //east 0, northeast 1, north 2, nw 3, w 4, sw 5, s 6, se 7
    private bool doesRotate;
    /// <summary>
    /// Index order must match CurrentDirection and CameraOffsetSelection, so index times 45 gives
    /// the angle in degrees.
    /// </summary>
    private bool[] Directions;  //EAST, NORTHEAST, NORTH, NORTHWEST, WEST, SOUTHWEST, SOUTH, SOUTHEAST
    private bool PlayerInside;
    private bool isLaunching;

    private float RotateTimerStart;
    Transform playerTransform;
    SpriteRenderer playerSprite;
    SpriteRenderer OccupiedHighlightSprite;
    Transform myTransform;
    Rigidbody2D myRigidbody2D;
    Rigidbody2D playerRigidbody2D;
    SpriteRenderer mySpriteRenderer;
    SpriteRenderer pivotRenderer;

    static Color playerOccupiedColor = new Color(0.6862745f, 0.6862745f, 0.6862745f, .75f); 
    Color colorNormal;
    Color colorGhosted;
    Color colorOccupied;
    Color pivotBlack;
    Color pivotWhite;
    //For ghosting
    BoxCollider2D myBoxCollider;
    bool isGhostingOn;
    bool isGhostingOff;
    float ghostTweenSeconds = .4f;
    float lastGhostSavedTime;
    //Sounds
    AudioSource myAudioS;
    public AudioClip CannonFireSFX;
    public AudioClip CheckpointActivationSFX;
    public AudioClip EnterCannonSFX;
    public AudioClip RespawnedSFX;

    //FIXING CAMERA PROBLEM
    Transform cameraFollowTransform;
    Vector3 launcedOffsetPos;
    Vector3 playerWorldPos;
    bool passByX;
    bool passByY;
    bool passByNegativeX;
    bool passByNegativeY;
    bool watchForPassBy;
    public bool isLastOccupiedCannon;

    //VASC ROTATIONS
    private bool rotatingVasc;
    private float rotateTimeLeft;
    private float rotateTime = .25f;
    ParticleSystem cannonFirePS;
    Transform playerSpriteTransform; //The sprite of VASC
    PlayerNullFieldHelper playerNullFieldScript;


    private bool autoWaitDone;
    private bool alreadyAutoWaiting;
    private float autoFireDelay = .1f;
    /// <summary>
    /// Values equal the Directions index, which lets Start cast an index straight to this enum.
    /// </summary>
    public enum CameraOffsetSelection
    {
        North = 2,
        NorthEast = 1,
        East = 0,
        SouthEast = 7,
        South = 6,
        SouthWest = 5,
        West = 4,
        NorthWest = 3,
        ToBeInitialized = 8
    };


    void Start ()
    {
        myAudioS = GetComponent<AudioSource>();
        myRigidbody2D = GetComponent<Rigidbody2D>();
        myTransform = GetComponent<Transform>();
        playerTransform = GameObject.Find("Player").transform;
        playerNullFieldScript = playerTransform.GetComponent<PlayerNullFieldHelper>();
        playerSpriteTransform = playerTransform.FindChild("VascSprite");

        playerSprite = playerSpriteTransform.GetComponent<SpriteRenderer>();  //I am just being lazy
        playerRigidbody2D = playerTransform.GetComponent<Rigidbody2D>();
        cameraFollowTransform = playerTransform.FindChild("CameraFollowObject");

        mySpriteRenderer = transform.GetComponent<SpriteRenderer>();
        OccupiedHighlightSprite = transform.FindChild("OccupiedHighlightSprite").GetComponent<SpriteRenderer>();
        pivotRenderer = transform.FindChild("PivotCrystal").GetComponent<SpriteRenderer>();
        myBoxCollider = GetComponent<BoxCollider2D>();

        colorNormal = mySpriteRenderer.color;
        colorGhosted = new Color(colorNormal.r, colorNormal.g, colorNormal.b, ghostedTransparency);
        colorOccupied = new Color(colorNormal.r, colorNormal.g, colorNormal.b, occupiedTransparency);
        pivotBlack = new Color(adjustedBlack, adjustedBlack, adjustedBlack, 0.95f);
        pivotWhite = new Color(1f, 1f, 1f, 1f);
        pivotRenderer.color = pivotBlack;

        //CHECK FOR SOUTH BECAUSE IT IS AN UNINTUITIVE RULE ONE MUST FOLLOW TO PREVENT A BUG
        Directions = new bool[] {East, NorthEast, North, NorthWest, West, SouthWest, South, SouthEast};//Creates the rotate order via books of CannonType
        while ((CurrentDirection < 8) && !Directions[CurrentDirection]) CurrentDirection++;//Sets direction along object's North&East bools if it hasn't been initialized by the script.
        // With no direction enabled the cannon points North, so the rotation loop in Update always
        // finds a true entry.
        if(CurrentDirection == 8) {
            Directions[2] = true;
            CurrentDirection = 2;
            print("A cannon has not been initialized. Setting direction to default.");
        }
        int numTrue = 0;
        foreach(bool x in Directions) {
            if(x) numTrue++;
        }
        if(numTrue > 1) {   //The cannon rotates if there are multiple bool values that are true. Will rotate in order
            doesRotate = true;
        }
        RotateTimerStart = Time.time;   //Stores wait time referred to when changing directions
        myRigidbody2D.MoveRotation(CurrentDirection * 45);
        if(isGhosted) { //Initialized as ghosted
            mySpriteRenderer.color = colorGhosted;
            pivotRenderer.color = pivotWhite;
            myBoxCollider.enabled = false;
        }

//Setting CameraSelection if we don't set it on our own
        if(CameraSelection == CameraOffsetSelection.ToBeInitialized) {
            // Loops to the end, so the last enabled direction in the array wins, not the starting
            // one.
            for(int i = 0; i < 8; i++) {
                if(Directions[i]) CameraSelection = (CameraOffsetSelection)i;
            }
        }
        cannonFirePS = transform.FindChild("ShotParticleSystem").GetComponent<ParticleSystem>();
    }

    void Update ()
    {
        if(!isPaused) {
            // When the wait elapses it steps to the next enabled direction, wrapping past index 7;
            // a cannon with one direction lands back on the same one.
            if((Time.time - RotateTimerStart) > SecondsWaitAtEachRotation)  //Checks timer for Time Per Rotation
            {   //TIMER EXPIRED
                do {
                    CurrentDirection++;
                    if(CurrentDirection >= 8) CurrentDirection = 0; //Proceeds until both in-bounds & true
                } while(!Directions[CurrentDirection]);

                myRigidbody2D.MoveRotation((CurrentDirection * 45));    //Performs rotation
                RotateTimerStart = Time.time;   //Resets rotation counter

                beenJigglingForSeconds = Time.deltaTime;
                jigglingCCW = !jigglingCCW;

                // This second call replaces the plain rotation above, offsetting by half the
                // jiggle so the wobble starts from one side.
                myRigidbody2D.MoveRotation((CurrentDirection * 45) - jiggleAmount / 2);  //Rotates and is ready to jiggle 
            } 
            else if (doesRotate)
            { //Will continue jiggling if we've started
                // Jiggling starts after jiggleStartDelayPercent of the wait; with a 5 s wait that
                // is 1.25 s, leaving 3.75 s of jiggle.
                if (((Time.time - RotateTimerStart) > (jiggleStartDelayPercent) * SecondsWaitAtEachRotation)) //WE START JIGGLING
                {
                    miniBeenJigglingFor += Time.deltaTime;
                    beenJigglingForSeconds += Time.deltaTime;
                    float totalSecondsToJiggle = SecondsWaitAtEachRotation - jiggleStartDelayPercent * SecondsWaitAtEachRotation;

                    float jiggleDegreesPercent = beenJigglingForSeconds / (SecondsWaitAtEachRotation - jiggleStartDelayPercent * SecondsWaitAtEachRotation);
                    // The direction swaps every timePercentBeforeJiggleDirSwap of the jiggle time;
                    // for 3.75 s that is every 0.375 s.
                    float jiggleTwoDirsPercent = miniBeenJigglingFor / (timePercentBeforeJiggleDirSwap * totalSecondsToJiggle);
                    if (jiggleTwoDirsPercent > 1)
                    {
                        jigglingCCW = !jigglingCCW;
                        miniBeenJigglingFor = 0;
                    }
                    if (jigglingCCW)    //IN SUCH AN INSANELY HACKY WAY VASC!!!!!!!!!!!!!!!!!
                    {
                        // The offset grows as the wait runs out and is divided by deltaTime, so
                        // its size depends on frame length.
                        myRigidbody2D.MoveRotation((CurrentDirection * 45) + jiggleTwoDirsPercent * jiggleDegreesPercent * jiggleAmount / Time.deltaTime);
                    }
                    else
                    {
                        myRigidbody2D.MoveRotation((CurrentDirection * 45) - jiggleTwoDirsPercent * jiggleDegreesPercent * jiggleAmount / Time.deltaTime);
                    }
                }
            }



            //isPaused is used to halt the following in the engine while we use the pause menu
            //We see if the launch button was pressed, but we do not give feedback so we won't click a non-cannon
            if (PlayerInside && !isLaunching) {
                //launches only if auto has done because auto is seperate
                //if not auto but it's been a shot, allow it, plus auto is done anyway so there is no contradiction
                if(isAutomatic && !autoWaitDone && !alreadyAutoWaiting) {//WE ARE A AUTOMATIC CANNON AND NEED TO UNDERGO CANNON WAIT FIRE
                    // Set the flag along with the coroutine so only one delay runs per occupancy.
                    StartCoroutine(AutoCannonDelay());
                    alreadyAutoWaiting = true;
                }

                // Parsed as (!isAutomatic && clickedShoot) || autoWaitDone.
                if(!isAutomatic && clickedShoot || autoWaitDone)
                {   //WE ARE !AUTOMATIC & CLICKED FIRE OR WE ARE AUTOMATIC AND THE FIRE DELAY IS DONE
                    if(autoWaitDone) {
                        autoWaitDone = false;
                        alreadyAutoWaiting = false;
                    }

                    playerTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, playerTransform.position.z);
                    playerTransform.GetComponentInChildren<Animator>().SetBool("HitCannonBool", false);
                    playerTransform.GetComponentInChildren<Animator>().SetBool("isShotBool", true);
                    playerNullFieldScript.StartTumble();

                    // Direction index to radians; index 2 gives pi/2, straight up.
                    float launchAngle = (CurrentDirection) * (Mathf.PI) / 4;    //WE PI THE BIG ONES!!!!!!!!!!!!!!!
                    // The player was made kinematic on entry, so it must be non-kinematic before
                    // the impulse can move it.
                    playerRigidbody2D.isKinematic = false;

                    playerRigidbody2D.AddForce(new Vector2(LaunchPower * Mathf.Cos(launchAngle), LaunchPower * Mathf.Sin(launchAngle)), ForceMode2D.Impulse);
                    myAudioS.clip = CannonFireSFX;
                    myAudioS.Play();

                    watchForPassBy = true;
                    // The current follow point is stored so FixedUpdate can hold the camera there
                    // until the player passes it.
                    launcedOffsetPos = cameraFollowTransform.position;  //Camera hack

                    // Blocks a second launch and re-placement until the player leaves the trigger.
                    isLaunching = true;
                    playerSpriteTransform.localPosition = new Vector3(0, 0, 0);
					cannonFirePS.Play ();
				}
            }

//Checks the ghosting state; we use this method because we may ghost more than one GameObject at a time
            if(isGhostingOn) {
                // Fading in over ghostTweenSeconds; for example 0.2 s after the toggle with a 0.4
                // s tween gives 50%.
                float tweenPercent = (Time.time - lastGhostSavedTime) / ghostTweenSeconds;
                Color tempColor = Color.Lerp(colorGhosted, colorNormal, tweenPercent);
                Color tempPivotColor = Color.Lerp(pivotWhite, pivotBlack, tweenPercent);
                mySpriteRenderer.color = tempColor;
                pivotRenderer.color = tempPivotColor;
                if(tweenPercent >= 1) {
                    isGhostingOn = false;
                }
            } else if(isGhostingOff) {
                float tweenPercent = (Time.time - lastGhostSavedTime) / ghostTweenSeconds;
                Color tempColor = Color.Lerp(colorNormal, colorGhosted, tweenPercent);
                Color tempPivotColor = Color.Lerp(pivotBlack, pivotWhite, tweenPercent);
                mySpriteRenderer.color = tempColor;
                pivotRenderer.color = tempPivotColor;
                if(tweenPercent >= 1) {
                    isGhostingOff = false;
                }
            }
        }
        // Cleared every frame, including while paused, so a click counts only in the frame it was
        // set.
        clickedShoot = false;
    }


    IEnumerator AutoCannonDelay() {
        yield return new WaitForSeconds(autoFireDelay);
        autoWaitDone = true;
    }

    /// <summary>
    /// Only the last occupied cannon moves the camera follow point, so several cannons never fight
    /// over it.
    /// </summary>
    void FixedUpdate() {
        if(!isPaused) {
//            PERFORM CAMERA TWEAKING FOR LAST ACTIVE CANNON
            if(isLastOccupiedCannon) {
                playerWorldPos = playerTransform.position;
                bool needAndDidCamFollowReset = false;
                if(watchForPassBy) {
                    bool xPassed = false;   //Only two x values so this should work
                    bool yPassed = false;
                    // Pins the follow point at the stored position each step until the player
                    // passes it.
                    cameraFollowTransform.position = launcedOffsetPos;  //Data chaff fetcthin'
                    if(passByX) {  //Can't fail if no x
                        if(passByNegativeX) {
                            if(playerWorldPos.x <= launcedOffsetPos.x) {
                                xPassed = true;
                            }
                        } else if(playerWorldPos.x >= launcedOffsetPos.x) {
                            xPassed = true;
                        }
                    }
                    if(passByY) {  //Can't fail if no y
                        if(passByNegativeY) {
                            if(playerWorldPos.y <= launcedOffsetPos.y) {
                                yPassed = true;
                            }
                        } else if(playerWorldPos.y >= launcedOffsetPos.y) {
                            yPassed = true;
                        }
                    }
                    // An axis that is not watched counts as passed, so straight shots only wait on
                    // one axis.
                    if((passByX && xPassed || !passByX) && (passByY && yPassed || !passByY)) {
                        needAndDidCamFollowReset = true;    //Again, can't fail
                    }
                }
                if(needAndDidCamFollowReset) {
                    cameraFollowTransform.localPosition = new Vector3(0, 0, 0);
                    watchForPassBy = false;
                    needAndDidCamFollowReset = false;
                }
            }

            if(rotatingVasc) {
                SmoothRotate();
            }
        }
    }

//Uses above method and turns it off, Player collision is removed from the private var for accuracy
    public void ClearCameraFollow() {
        cameraFollowTransform.localPosition = new Vector3(0, 0, 0);
        watchForPassBy = false;
    }

//Called from Masters; handles the visual ghosting and the cannon collider
    public void ToggleGhosted()
    {
        if (isGhosted)
        {
            lastGhostSavedTime = Time.time;
            myBoxCollider.enabled = true;
            isGhostingOn = true;
            isGhostingOff = false;
        }
        else
        {
            lastGhostSavedTime = Time.time;
            myBoxCollider.enabled = false;
            isGhostingOff = true;
            isGhostingOn = false;
            
        }
        isGhosted = !isGhosted;
    }

    void OnTriggerStay2D(Collider2D collidedWith)
		{   //FOR PLAYERS ONLY
			if(collidedWith.tag == "Player") {	
				PlayerInside = true;
	            if (!isLaunching) { 
	                // Holds the player at the cannon centre every physics step until it fires.
	                playerTransform.position = //Places Vasc in the cannon until they shoot
                    new Vector3(myTransform.position.x, myTransform.position.y, playerTransform.position.z);
                    playerSprite.color = playerOccupiedColor;
                    playerSpriteTransform.localPosition = new Vector3(0, 0, 0);
                    playerSpriteTransform.localRotation = transform.rotation;
                    playerSpriteTransform.Rotate(0, 0, -90);
                    // Sprite offset and -90 turn are tuned to this cannon sprite and must match
                    // its artwork.
                    playerSpriteTransform.Translate(new Vector3(.367562f, .507562f, 0), Space.Self);
				}
			}
		}

    void OnTriggerEnter2D(Collider2D spaceman)
		{   //For starting the launch process
	        if (spaceman.tag == "Player" && !isLaunching) {
	            // Kinematic and zero gravity keep the player still inside the cannon.
	            playerTransform.GetComponent<Rigidbody2D>().isKinematic = true;
	            playerTransform.GetComponent<Rigidbody2D>().gravityScale = 0;  //Just in case
	            playerTransform.position =
                new Vector3(myTransform.position.x, myTransform.position.y, playerTransform.position.z);  //Makes sure we're aligned with center, held for most of process
	            playerTransform.GetComponentInChildren<Animator>().SetBool("isShotBool", false);
	            playerTransform.GetComponentInChildren<Animator>().SetBool("HitCannonBool", true);
                playerNullFieldScript.EndTumble();
                //Occupied color highlight
                InstantRotate();
                OccupiedHighlightSprite.color = new Color(OccupiedHighlightSprite.color.r, 
                    OccupiedHighlightSprite.color.g, OccupiedHighlightSprite.color.b, 0.3529412f);

                // After a respawn the camera is reset and no entry sound plays.
                if(justRespawned) { //Accounts for when we respawn on one, skips certain critical steps to get everything set correctly
                    cameraFollowTransform.localPosition = new Vector3(0, 0, 0);
                    watchForPassBy = false;
                } else {
                    // Sound plays only on a fresh entry; a checkpoint sound only if this cannon is
                    // not already the respawn point.
                    if(!PlayerInside) {
	                    if(isCheckpoint && playerTransform.GetComponent<CheckPointScript>().respawnPosObj != gameObject) {
	                        SetAndPlay(CheckpointActivationSFX);
	                    } else {
	                        SetAndPlay(EnterCannonSFX);
	                    }
	                }
                }
                SetCameraFollowToCannonVal();

	            PlayerInside = true;
                justRespawned = false;
	        }
	    }

    private void InstantRotate() { //Faster vasc uses this for the Prime Times
        // Target angle is the cannon angle minus 90, its absolute value, in degrees.
        float relDegreesSouth = Mathf.Abs(transform.eulerAngles.z - 90);
        float relDegreesVasc = playerSpriteTransform.eulerAngles.z;
        float eulerAngleRotation = relDegreesSouth - relDegreesVasc;
        playerSpriteTransform.Rotate(0, 0, eulerAngleRotation);
    }

    private void InstantRotate2() { //does same thing but differently this time
        playerSpriteTransform.localRotation = transform.rotation;
        playerSpriteTransform.Rotate(0, 0, -90);
    }

    /// <summary>
    /// Turns the sprite toward the cannon's angle over rotateTimeLeft seconds, each step covering
    /// its share of the remaining angle.
    /// </summary>
    private void SmoothRotate()
    {
        if(rotateTimeLeft < 0) {
            rotatingVasc = false;
            return;
        }
        float relDegreesSouth = Mathf.Abs(transform.eulerAngles.z - 90);
        while(relDegreesSouth > 360) relDegreesSouth -= 360;
        float relDegreesVasc = playerSpriteTransform.eulerAngles.z;
        while(relDegreesVasc > 360) relDegreesVasc -= 360;
        float eulerAngleRotation = relDegreesSouth - relDegreesVasc;
        float rotationToLeftOrRight = 1;
        // This sign is computed but not applied to the rotation.
        if(eulerAngleRotation > 180 || eulerAngleRotation < -180) {
            rotationToLeftOrRight = -1;
        }
        //Now we have the two above, how far to spin
        float amtToRotateUnity = (Time.deltaTime / rotateTimeLeft) * eulerAngleRotation;
        playerSpriteTransform.Rotate(0, 0, amtToRotateUnity);

        rotateTimeLeft -= Time.deltaTime;   //will be /<0 and then stop if we're done
        return;
    }

    void OnTriggerExit2D(Collider2D exitingCollider) {   //FOR PLAYER ONLY
		if(exitingCollider.tag == "Player") {
		    playerSprite.color = new Color(1, 1, 1, 1);
            OccupiedHighlightSprite.color = new Color(OccupiedHighlightSprite.color.r, 
                OccupiedHighlightSprite.color.g, OccupiedHighlightSprite.color.b, 0);
			PlayerInside = false;
	        // Leaving the trigger resets isLaunching, so the cannon can catch the player again.
	        isLaunching = false;
        }
	}

    void SetAndPlay(AudioClip clip) {
        myAudioS.clip = clip;
        myAudioS.Play();
    }

    void SetCameraFollowToCannonVal() {
	    // Splits the magnitude equally onto both axes for diagonals; a magnitude of 5 gives about
	    // 3.54 per axis.
	    float eulerMagnitude = Mathf.Sqrt((cameraOffsetMagnitude * cameraOffsetMagnitude)/2f);
	    passByY = false;
	    passByX = false;

	    // Each case sets the watched axes and their signs; passByNegative flags not set here keep
	    // earlier values but are only read for watched axes.
	    switch(CameraSelection) {
	    case CameraOffsetSelection.East:
	        cameraFollowTransform.localPosition = new Vector3(cameraOffsetMagnitude, 0, 0);
	        passByX = true;
	        passByNegativeX = false;
	        break;
	    case CameraOffsetSelection.North:
	        cameraFollowTransform.localPosition = new Vector3(0, cameraOffsetMagnitude, 0);
	        passByY = true;
	        passByX = false;
	        passByNegativeX = false;
	        passByNegativeY = false;
	        break;
	    case CameraOffsetSelection.South:
	        cameraFollowTransform.localPosition = new Vector3(0, -1 * cameraOffsetMagnitude, 0);
	        passByY = true;
	        passByX = false;
	        passByNegativeY = true;
	        break;
	    case CameraOffsetSelection.West:
	        cameraFollowTransform.localPosition = new Vector3(-1 * cameraOffsetMagnitude, 0, 0);
	        passByX = true;
	        passByNegativeX = true;
	        break;
	    case CameraOffsetSelection.NorthEast:
	        cameraFollowTransform.localPosition = new Vector3(eulerMagnitude, eulerMagnitude, 0);
	        passByX = true;
	        passByY = true;
	        passByNegativeX = false;
	        passByNegativeY = false;
	        break;
	    case CameraOffsetSelection.SouthEast:
	        cameraFollowTransform.localPosition = new Vector3(eulerMagnitude, -1 * eulerMagnitude, 0);
	        passByX = true;
	        passByY = true;
	        passByNegativeX = false;
	        passByNegativeY = true;
	        break;
	    case CameraOffsetSelection.SouthWest:
	        passByX = true;
	        passByY = true;
	        passByNegativeX = true;
	        passByNegativeY = true;
	        cameraFollowTransform.localPosition = new Vector3(-1 * eulerMagnitude, -1 * eulerMagnitude, 0);
	        break;
	    case CameraOffsetSelection.NorthWest:
	        passByX = true;
	        passByY = true;
	        passByNegativeX = true;
	        passByNegativeY = false;
	        cameraFollowTransform.localPosition = new Vector3(-1 * eulerMagnitude, eulerMagnitude, 0);
	        break;
	    }
	}
}
