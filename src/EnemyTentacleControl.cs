/*
 * Tracks a tentacle's life and how it left play, and reports that to the score counter when it is
 * destroyed. The status stays -1 unless the tentacle dies from damage (2), touches the CannonBody
 * (1) or, while unparented, touches any other trigger (0). Only statuses of 0 or more are scored.
 */
using UnityEngine;

[System.Serializable]
public class EnemyTentacleControl : MonoBehaviour
{
public int	itsLevel;
public int	itsLife;
public GameObject	itsExplosion;
public GameObject	itsBom;
public GameObject	itsCrash;
[System.NonSerialized]
public static GameScoreCounter	 itsGameScoreCounter;

private Transform	itsTransform;
private int		itsStatus;

// Use this for initialization
public virtual void Awake ()
{
	itsTransform = transform;
	itsStatus = -1;
}	

// Update is called once per frame
public virtual void Update ()
{
	if( itsLife <1 )
	{
		itsStatus = 2;

		Instantiate( itsBom, itsTransform.position, Quaternion.identity );
		Instantiate( itsExplosion, itsTransform.position, Quaternion.identity );

		Destroy( itsTransform.gameObject );
	}
}

public virtual void OnParticleCollision( GameObject other )
{
	// A tentacle detached from its trunk loses two life per particle hit instead of one, so it
	// dies faster once free.
	if( itsTransform.parent == null )
	{
		itsLife -= 2;
	}
	else
	{
		itsLife--;
	}	
}

public virtual void OnTriggerEnter( Collider other )
{
	if( other.gameObject.name == "CannonBody" )
	{
		itsStatus = 1;

		Instantiate( itsCrash, itsTransform.position, Quaternion.identity );
	}
	else if( itsTransform.parent == null )
	{
	 	itsStatus = 0;
	}	

	Destroy( itsTransform.gameObject );
}

public virtual void OnDestroy()
{
	// The counter is cached in a static field, so the GameWorld tag lookup runs once and is shared
	// by every tentacle.
	if( !itsGameScoreCounter )
	{
		itsGameScoreCounter = GameObject.FindWithTag( "GameWorld" ).GetComponent<GameScoreCounter>();
	}

	if( 0 <= itsStatus )
	{
		itsGameScoreCounter.EnemyDestroyd( itsLevel, itsTransform.position.y, itsStatus );
	}
}
}
