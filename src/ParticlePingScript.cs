using UnityEngine;

/// <summary>
/// The ping of a ghost toggle switch. SetColor may be called before this script's own Start.
/// </summary>
public class ParticlePingScript : MonoBehaviour {
    public Color pingColor = new Color(1, 1, 1, 1);

    public void SetColor() {
        GetComponent<ParticleSystem>().startColor = pingColor;
    }

    public void Ping() {
        GetComponent<ParticleSystem>().Play();
    }
}
