using UnityEngine;

public class BounceCrystalScript : MonoBehaviour {
	/*
	 * A simple crystal to control the direction of the bounce
	 * 			#    
	 * 		    #    
	 * 		    #    
	 * 		     #   
	 * 		      #  
	 *
	 *		Pictured above: A 45 degree angle
	 *
	 *		direction = 0: no change; 3: 45 degrees; 2: 90 degrees; 1: 135 degrees
	 *		The X and Y as signalled are swapped   
     * 
     *      1      2
     *      \      /
     *       \    /
     *        \0/
     *        /3\
     *       /   \
     *      S     S
     * 
     * 
     */
	public int direction;

	void Start () {
		// Values outside 0 to 3 fall back to 0 so the rotation and bounce cases stay in range.
		if(direction < 0 || direction > 3) {
			Debug.Log("Direction for bounce platform not initialized. Setting to default.");
			direction = 0;
		}
		// Each direction step turns the crystal by 45 degrees.
		GetComponent<Rigidbody2D>().MoveRotation(45*direction);
	}

	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D spaceman) {
		if(spaceman.tag == "Player") {
            float velocityX = spaceman.GetComponent<Rigidbody2D>().velocity.x;
            float velocityY = spaceman.GetComponent<Rigidbody2D>().velocity.y;

//performs bounce at proper angle
            if (direction == 0) {
                spaceman.GetComponent<Rigidbody2D>().velocity = new Vector2(-velocityX, velocityY);
            } else if(direction == 1) {
                spaceman.GetComponent<Rigidbody2D>().velocity = new Vector2(-velocityY, -velocityX);
            } else if (direction == 2) {
                spaceman.GetComponent<Rigidbody2D>().velocity = new Vector2(velocityX, -velocityY);
            } else {
                spaceman.GetComponent<Rigidbody2D>().velocity = new Vector2(velocityY, velocityX);
            }
		}

	}
}
