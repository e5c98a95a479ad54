using UnityEngine;

/// <summary>
/// Sits on the Player: spins its sprite while it flies between cannons.
/// </summary>
public class PlayerNullFieldHelper : MonoBehaviour {
    public float tumbleDegreesPerSecond = 360;
    private bool isTumbling;
    private Transform spriteTransform;

    void Start ()
    {
        spriteTransform = transform.FindChild("VascSprite");
    }

    void FixedUpdate ()
    {
        if(isTumbling) spriteTransform.Rotate(0, 0, tumbleDegreesPerSecond * Time.deltaTime);
    }

    public void StartTumble() {
        isTumbling = true;
    }

    public void EndTumble() {
        isTumbling = false;
    }
}
