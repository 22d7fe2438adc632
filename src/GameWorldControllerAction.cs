/*
 * Runs one round. It hides the cursor, spawns the enemy mother, then waits at least 10 seconds and
 * until the mother and every Enemies-tagged object are gone, then ends the game and returns to the
 * menu. SendMessage only reaches this GameObject, so the score counter must sit on it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GameWorldControllerAction : MonoBehaviour
{
public GameObject itsMenuController;
public GameObject itsEnemyMother;
public AudioClip itsEndSoundClip;
public float	 itsEndSoundVolune;
	
public virtual System.Collections.IEnumerator Start ()
{
	GameObject theEnemyMotherInstance = null;
	Cursor.visible = false;
	System.GC.Collect();
	SendMessage( "GameStarted" );

	theEnemyMotherInstance = GameObject.Instantiate( itsEnemyMother );

	yield return new WaitForSeconds( 10 );

	while( theEnemyMotherInstance )
	{
		yield return new WaitForSeconds( 5 );
	}

	while( GameObject.FindWithTag( "Enemies" ) )
	{
		yield return new WaitForSeconds( 0.5f );
	}	

	yield return new WaitForSeconds( 1 );

	GetComponent<AudioSource>().PlayOneShot( itsEndSoundClip, itsEndSoundVolune );
	
	SendMessage( "GameEnded" );
	
	yield return new WaitForSeconds( 0.64f );

	SendMessage( "CheckResult" );
	
	// With the 0.64-second wait, this leaves four seconds between GameEnded and the menu.
	yield return new WaitForSeconds( 3.36f );

	GameObject.Instantiate( itsMenuController );
	Cursor.visible = true;
	Destroy( this.gameObject );
}
}
