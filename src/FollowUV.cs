/*
 * Each frame, sets this mesh's texture offset from its world position, divided by its scale and
 * the parallax factor.
 */
using UnityEngine;

public class FollowUV : MonoBehaviour {
	
	public float parallax = 2f;
	
	void Update()
	{
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		Material mat = meshRenderer.material;
		Vector2 offset = mat.mainTextureOffset;
		
		offset.x = transform.position.x/transform.localScale.x/parallax;
		offset.y = transform.position.y/transform.localScale.y/parallax;
		
		mat.mainTextureOffset = offset;
	}
}
