using UnityEngine;

/// <summary>
/// Moves an object back and forth between its child points A and B with waits at each end, or
/// orbits it around B when orbitMode is set.
/// </summary>
public class ABMoveScript : MonoBehaviour {

	public float delayAtA = 0.5f;
	public float delayAtB = 0.5f;
	public float travelTime = 2;
	public float counter;
	public string state = "A";
	public bool orbitingClockwise = true;

	public float magnitudeVelToUseInRotation = 0.1f;
	public float baseRotationPerUpdate = 0.1f;
	public bool isPaused;
	public bool orbitMode;

	bool isMovingHazard;

	//Useful values
	public float startingMagnitudeTowardB;
	float ax;
	float ay;
	float bx;
	float by;
	float xDistFromB;
	float yDistFromB;
	float startingAngle;
	float radius;
	float currentAngle;
	//Transforms
	Transform spriteTransform;

	void Start () {
		spriteTransform = transform.FindChild("Sprite");
		// Only objects tagged Hazard whose name starts with 'M' spin; an empty name would throw
		// here.
		isMovingHazard = gameObject.tag == "Hazard" && gameObject.name[0] == 'M';
		if (isMovingHazard) {
			float randomAngle = Random.Range(0,360);
			spriteTransform.Rotate(new Vector3(0,0,1),randomAngle);

		}	//Random starting spin for moving hazards

		transform.GetComponentInChildren<ParticleSystem>().Play();	//An extra particle, nice

	    GameObject aPoint = transform.FindChild("A").gameObject;	//Finds A and B transforms
		GameObject bPoint = transform.FindChild("B").gameObject;	

		//Caching several variables
		ax = aPoint.transform.position.x;
		ay = aPoint.transform.position.y;
		bx = bPoint.transform.position.x;
		by = bPoint.transform.position.y;
		// A minus B, pointing from B toward A.
		xDistFromB = ax - bx;
		yDistFromB = ay - by;

		// The offsets point from B to A, so they are taken away to start that share toward B.
		transform.position = new Vector3(aPoint.transform.position.x - startingMagnitudeTowardB * xDistFromB,
			aPoint.transform.position.y - startingMagnitudeTowardB * yDistFromB, aPoint.transform.position.z); //More accurate

		counter = delayAtA;
		if (startingMagnitudeTowardB > 0) {
			state = "toB";
			counter = (1 - startingMagnitudeTowardB) * travelTime;
		}
		// A value of 1 or more skips straight to waiting at B; values between 0 and 1 travel the
		// rest of the way in the rest of travelTime.
		if (startingMagnitudeTowardB >= 1) {	//Starting on point b
			counter = delayAtB;
			state = "B";

		}

		if(orbitMode) {	 //We are in orbit mode, eh? Then set our starting angle and the radius
			//Radius = dist of x and y
			radius = Mathf.Sqrt(xDistFromB * xDistFromB + yDistFromB * yDistFromB);

			//committing some horrid vector trig atrocities
			startingAngle = Mathf.Atan2(yDistFromB,xDistFromB);
			currentAngle = startingAngle;
		}

	}

	void FixedUpdate() {
		if(!isPaused) {
			if(isMovingHazard) { //If we are a spinning hazard, we are ready and able
				DoRotation();
			}


			// The states are checked in sequence without else, so one step can finish a wait and
			// begin moving in the same step.
			if (!orbitMode) {
				if(state == "A") {
					counter -= Time.deltaTime;
					if(counter <= 0) {
						counter = travelTime;
						state = "toB";
					}
				}

				if(state == "toB") {
					counter -= Time.deltaTime;
					transform.position = new Vector3(
						transform.position.x + GetStepDist(ax, bx, travelTime),
						transform.position.y + GetStepDist(ay, by, travelTime),
						transform.position.z);

					// Snaps to the end point once a step overshoots the box spanned by A and B.
					if(outOfBounds()) {
						transform.position = new Vector3(bx, by, transform.position.z);
					}

					if(counter <= 0) {
						state = "B";
						counter = delayAtB;
					}
				}
				
				if (state == "B") {
					counter -= Time.deltaTime;
					if(counter <= 0) {
						state = "toA";
						counter = travelTime;
					}
				}
				
				if(state == "toA") {
					counter -= Time.deltaTime;
					transform.position = new Vector3(
						transform.position.x + GetStepDist(bx, ax, travelTime),
						transform.position.y + GetStepDist(by, ay, travelTime),
						transform.position.z);

					if(outOfBounds()) {
						transform.position = new Vector3(ax, ay, transform.position.z);
					}
					
					if(counter <= 0) {
						state = "A";
						counter = delayAtA;
					}
				}
			}else {
				// One full turn takes travelTime seconds; with travelTime 2 and a 0.02 s step that
				// is about 0.063 radians.
				float amtRadPerUpdate = (Time.deltaTime/travelTime) * Mathf.PI * 2;

				if(orbitingClockwise) {
					currentAngle -= amtRadPerUpdate;
				} else {
					currentAngle += amtRadPerUpdate;
				}

				transform.position = new Vector3(bx + radius*Mathf.Cos(currentAngle),
					by + radius * Mathf.Sin(currentAngle), transform.position.z);

			}

		}
	}

	/// <summary>
	/// Returns this step's share of the from-to distance; summed over travelTime seconds it covers
	/// the whole distance.
	/// </summary>
	float GetStepDist(float from, float to, float totalTime) {
		float amtOfTotalTime = Time.deltaTime / totalTime;	//Gets % of total time

		float realDistT = amtOfTotalTime * (to - from);	//Will go to distance with some change

		return realDistT;
	}

	/// <summary>
	/// True when the position leaves the axis-aligned box spanned by A and B on either axis.
	/// </summary>
	bool outOfBounds() {
		if(transform.position.x < bx && transform.position.x < ax
		   || transform.position.x > bx && transform.position.x > ax
		   ||
		   transform.position.y < by && transform.position.y < ay
		   || transform.position.y > by && transform.position.y > ay) {
			return true;
		}
		return false; //We passed the test!
	}

	void DoRotation() { //Called every fixed update
		//Adds that magnitude to our angles / path length ?!? magic numbers incoming

		float magOfMove = xDistFromB;
		if(Mathf.Abs(yDistFromB) > Mathf.Abs(xDistFromB)) magOfMove = yDistFromB;	//We move bigger so we go slower in rotation to make things more natural, not to mention slower

		//Move mag is currently total dist traveled (+ or -);
		if(magOfMove < 0) magOfMove *= -1; //now magnitude of move
		float forwardSpeed = magOfMove / travelTime; //speed in units per second
		float totalVelocity = forwardSpeed * magnitudeVelToUseInRotation + baseRotationPerUpdate;

		// Dividing by deltaTime makes the amount per step larger as steps get shorter.
		float rotateAmt = totalVelocity / Time.deltaTime;

		spriteTransform.Rotate(new Vector3(0,0,1), rotateAmt);
	}
}
