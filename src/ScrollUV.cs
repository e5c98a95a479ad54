/*
 * Scrolls the material's main texture every frame to animate its surface.
 */
using UnityEngine;

public class ScrollUV : MonoBehaviour {
  public float SpeedX = 40.0f;
  public float SpeedY = 80.0f;

  void Update() {
    MeshRenderer renderer = GetComponent<MeshRenderer>();
    Material mat = renderer.material;
    Vector2 offset = mat.mainTextureOffset;

    // Dividing by the speed gives seconds per texture width: with 40, offset X grows by 1 every 40
    // seconds.
    offset.x += Time.deltaTime / SpeedX;
    offset.y += Time.deltaTime / SpeedY;

    mat.mainTextureOffset = offset;
  }
}
