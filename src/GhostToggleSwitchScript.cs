/*
 * A Player-triggered switch that fires a particle ping and a sound, then asks the scene's
 * MasterCannonScript to toggle ghosting for all, automatic or manual cannons. Start caches the
 * child ping script, renderers, audio source and master script, so it must run before any trigger
 * event.
 */
using UnityEngine;

public class GhostToggleSwitchScript : MonoBehaviour {

	private MasterCannonScript masterCannonScript;
	private ParticlePingScript pingScript;
	private SpriteRenderer blackRenderer;
	private SpriteRenderer whiteRenderer;
	private AudioSource pingSource;

	private const float adjustedBlack = 75f/255f;
	/// <summary>
	/// Because ghostedAlpha is static, it already holds 0.6 when these instance colors are built,
	/// even though it is declared further down.
	/// </summary>
	private Color black = new Color (adjustedBlack, adjustedBlack, adjustedBlack, ghostedAlpha);
	private Color white = new Color (0.9f, 0.9f, 0.9f, ghostedAlpha);
	private bool blackIsOn = true;
	
	private static float ghostedAlpha = 0.6f;

	public bool toggleAll = true;
	public bool toggleAuto = false;
	public bool toggleManual = false;
	private bool toggleCheckpoint = false;
	private bool alreadyToggling = false; // because the carriage passes back into it

	// Use this for initialization
	void Start () {
		pingSource = GetComponent<AudioSource>();
		// Needs exactly one reachable object tagged MasterScript that carries a
		// MasterCannonScript.
		masterCannonScript = GameObject.FindGameObjectWithTag ("MasterScript").GetComponent<MasterCannonScript>();
		
		Transform pingTransform = this.transform.FindChild("ParticlePing");
		pingScript = pingTransform.GetComponent<ParticlePingScript>();
		pingScript.SetColor();

		blackRenderer = transform.FindChild("blue").GetComponent<SpriteRenderer>();
		whiteRenderer = transform.FindChild("orange").GetComponent<SpriteRenderer>();
	}

	public void toggleTime() {
	}

	void OnTriggerEnter2D(Collider2D spaceman)	{
		if (spaceman.tag == "Player") {
			alreadyToggling = true;
			EmitPing ();
			pingSource.Play ();
			// The flags are checked in order, so toggleAll wins when several are set; if none is
			// set, only the ping and sound play.
			if (toggleAll) {
				masterCannonScript.ToggleGhostedAll();
			} else if (toggleAuto) {
				masterCannonScript.ToggleGhostedAutos();
			} else if (toggleManual) {
				masterCannonScript.ToggleGhostedManuals ();
			}
		}
	}

	public void EmitPing() {
		pingScript.Ping ();
	}
}
