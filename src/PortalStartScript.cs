/*
 * After a short delay, fades the sprite out and shrinks its X and Y scale together over two
 * seconds, stepping on the fixed physics update.
 */
using UnityEngine;

public class PortalStartScript : MonoBehaviour
{
    const float shrinkTimeSeconds = 2f;
    
    private SpriteRenderer portalSprite;
    private float shrinkTimeLeft = shrinkTimeSeconds;

    private float shrinkStartDelay = 0.8f;

	void Start()
	{
	    portalSprite = GetComponent<SpriteRenderer>();
	}
	
	void FixedUpdate()
	{
	    if (shrinkStartDelay > 0)
	    {
            shrinkStartDelay -= Time.deltaTime;
	        return;
	    }
	    
		if (shrinkTimeLeft > 0f)
		{
		    // Both values fall linearly from 1 toward 0. For example, with 1 second left, alpha
		    // and scale are each 0.5.
		    float colorAlpha = shrinkTimeLeft / shrinkTimeSeconds;
		    float scale = shrinkTimeLeft / shrinkTimeSeconds;
		    
            portalSprite.color = new Color(portalSprite.color.r, portalSprite.color.g, portalSprite.color.b, colorAlpha);
		    transform.localScale = new Vector3(scale, scale, transform.localScale.z);
		    
		    shrinkTimeLeft -= Time.deltaTime;
		}
	}
}
