/*
 * Destroys the object after at least one second, once its audio has stopped and it has no children
 * left, checking every half second.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ExplosionAction : MonoBehaviour
{
public virtual System.Collections.IEnumerator Start ()
{
	yield return new WaitForSeconds( 1.0f );
	
	while( GetComponent<AudioSource>().isPlaying )
	{
		yield return new WaitForSeconds( 0.5f );
	}	

	while( 0 < transform.childCount )
	{
		yield return new WaitForSeconds( 0.5f );
	}	

	Destroy( gameObject );
}
}
