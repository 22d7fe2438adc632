/*
 * Applies the saved backdrop intensity and audio volume, plays a sound, and then fades the title
 * out and replaces it with the menu controller. Start sets itsTitleAlpha to 0.99 after about 1.35
 * seconds, which lets Update begin the fade.
 */
using UnityEngine;
using System.Collections;

public class TitleScreenAction : MonoBehaviour {

    public GameObject itsMenuController;

    private Renderer itsRenderer;
    private float itsTitleAlpha;

	// Use this for initialization
	void Awake () {

        // Initialize.
        itsRenderer = GetComponent<Renderer>();
        itsTitleAlpha = 1;
	}

	// Use this for initialization
	IEnumerator Start () {

        // Initialize.
        float theIntensity = PlayerPrefs.GetFloat("BackdropIntensity", 0.8f);
        Color theBackdropColor = GameObject.Find("BackdropPlane").GetComponent<Renderer>().material.color;
        // The saved intensity becomes the backdrop's alpha, or 0.8 when no value is stored.
        theBackdropColor.a = theIntensity;
        GameObject.Find("BackdropPlane").GetComponent<Renderer>().material.color = theBackdropColor;
        AudioListener.volume = PlayerPrefs.GetFloat("AudioVolumeLevel", 0.8f);

        // Activate.
        yield return new WaitForSeconds(0.10f);
        GetComponent<AudioSource>().Play();

        // Animate.
        yield return new WaitForSeconds(1.25f);
        // Any value below 1 starts the fade in Update.
        itsTitleAlpha = 0.99f;
	}

    // Update is called once per frame
    void Update () {

        // Check.
        if (itsTitleAlpha < 1)
        {
            // Adjust title alpha.
            itsTitleAlpha = itsTitleAlpha - 4 * Time.deltaTime;
            // Alpha drops by 4 per second, so from 0.99 it passes zero after about a quarter
            // second; the else branch then creates the menu controller and destroys this object.
            if (0 < itsTitleAlpha)
            {
                // Change renderer.
                Color theColor = itsRenderer.material.color;
                theColor.a = itsTitleAlpha;
                itsRenderer.material.color = theColor;
            }
            else
            {
                // Instantiate new game object.
                Instantiate(itsMenuController);

                // Destroy this.
                Destroy(gameObject);
            }
        }
    }
}
