using UnityEngine;
using System.Collections;

/// <summary>
/// Emits a meteor particle from the backdrop emitter at a random interval, with its color tracking
/// the saved backdrop intensity.
/// </summary>
public class MeteorController : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {

        ParticleEmitter theEmitter = null;                          // Particle emitter.
        ParticleAnimator theParticleAnimator = null;                // Particle animator.
        Color[] theAnimateColors = null;                            // Color animation list.        
        float theIntensity = 0;                                     // Backdrop intensity.
        Vector2 theVelocity = new Vector2();                        // Meteor velocity.
        Vector2 theDirection = new Vector2();                       // Meteor direction.
        float theSpeed = 0;                                         // Meteor speed.
        int theIndex = 0;                                           // Color animation list index.

        // Initialize.
        theEmitter = GetComponent<ParticleEmitter>();               // Get particle emitter component.

        // Wait.
        yield return new WaitForSeconds(Random.Range(30, 60));      // Wait until a random time elapses.
        
        // Get references.
        theParticleAnimator = GetComponent<ParticleAnimator>();     // Get particle animator component.
        // Only the first five entries of this list are rewritten below, so the animator must have
        // at least five colors.
        theAnimateColors = theParticleAnimator.colorAnimation;      // Get color animation list.

        // Update routine.
        while(true)
        {
            // Get configurations.
            theIntensity = Mathf.Clamp01(PlayerPrefs.GetFloat("BackdropIntensity", 0.8f));

            // Check.
            if (0.1f < theIntensity)
            {
                // Update color intensity, keeping alpha.
                for (theIndex = 0; theIndex < 5; theIndex++)
                {
                    // Grey level follows the intensity while each entry keeps its own alpha, so
                    // the fade over the particle's life is preserved.
                    theAnimateColors[theIndex] = new Color(theIntensity, theIntensity, theIntensity, theAnimateColors[theIndex].a);
                }

                // Set particle animator's color animation.
                theParticleAnimator.colorAnimation = theAnimateColors;                                      

                // Generate a random direction.
                theVelocity = Random.insideUnitCircle;              // Generate a velocity argument into a range of radius 1 circle.
                // Direction and speed both come from one point in the unit circle, so a point at
                // radius 0.4 gives speed (0.4 + 1) * 5 = 7.
                theDirection = theVelocity.normalized;              // Compose the direction using the magnitude 1 vector value of the argument.
                theSpeed = theVelocity.magnitude;                   // Compose the velocity using the magnitude number value of the argument.
                // A zero vector normalizes to zero and would emit a motionless meteor, hence the
                // fallback to up.
                if (theDirection == Vector2.zero)
                {
                    theDirection = Vector2.up;                      // Set it to a fixed value when there is no direction especially so that a normalize math excetion is not occurred.
                }

                // Create a meteor.
                theEmitter.Emit(new Vector3(Random.Range(-20, 20), Random.Range(0, 30), 0), theDirection * (theSpeed + 1) * 5, 0.25f, Random.Range(0.2f, 0.5f), Color.white);
            }

            // Wait.
            yield return new WaitForSeconds(Random.Range(10, 20));      // Wait until a random time elapses.
        }
	}

    /// <summary>
    /// Ends the Start loop; nothing restarts it on this object afterwards.
    /// </summary>
    public void StopMeteor()
    {
        // Stop animation.
        StopAllCoroutines();
    }
}
