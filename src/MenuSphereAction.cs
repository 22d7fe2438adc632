using UnityEngine;

/// <summary>
/// A clickable menu sphere with a label under it; clicking it or being hit by a particle replaces
/// it with an explosion.
/// </summary>
public class MenuSphereAction : MonoBehaviour {

    public string itsTitle;
    public GUIStyle itsTitleStyle;

    public GameObject itsExplosion;

    private Vector3 itsPosition;
    private ParticleEmitter itsEmitter;
    private bool isActivated;
    private int itsTextPosition;
    private int itsTextBaseLine;
    private int itsTextLength;

	// Use this for initialization
    public void Awake () {

        // Initialize.
        itsEmitter = GetComponent<ParticleEmitter>();
        // The flag keeps a click and a particle hit in the same frame from spawning two
        // explosions.
        isActivated = false;
    }
	
	// Use this for initialization
    public void Start () {
	
        // Get references.
        itsPosition = transform.position;

        // Calculate X center position of the world position considering the screen size.
        itsTextLength = (int)itsTitleStyle.CalcSize(new GUIContent(itsTitle)).x;
        // The label is centered on the sphere's screen x, measured once at Start, so a later
        // resize does not move it.
        itsTextPosition = (int)(Camera.main.WorldToScreenPoint(itsPosition).x - (itsTextLength / 2));
        // Label sits just below the middle of the screen regardless of the sphere's height.
        itsTextBaseLine = (int)((Screen.height * 0.55f) + 2);
	}


    // Called when the mouse enters the sphere.
    void OnMouseEnter()
    {
        // Start up the particle.
        itsEmitter.emit = true;
        // Pre-simulates a tenth of a second so the glow appears at once rather than building from
        // nothing.
        itsEmitter.Simulate(0.1f);
    }

    // Called when the mouse leaves the sphere.
    void OnMouseExit()
    {
        // Shut down the particle.
        itsEmitter.emit = false;
    }

    // Called when the sphere is clicked.
    void OnMouseDown()
    {
        // Check.
        if (!isActivated) SphereActivate();
    }

    // Called when a particle hits the sphere.
    void OnParticleCollision(GameObject other)
    {
        // Check.
        if (!isActivated) SphereActivate();
    }

    // Method call.
    private void SphereActivate()
    {
        // Activate.
        isActivated = true;

        // Instantiate the explosion object.
        Instantiate(itsExplosion, itsPosition, Quaternion.identity);

        // Destroy this sphere.
        Destroy(gameObject);
    }

    // Update is called once per frame.
    void OnGUI()
    {
        // Draw a gui object.
        GUI.Label(new Rect(itsTextPosition, itsTextBaseLine, itsTextLength, 20), itsTitle, itsTitleStyle);
    }
}
