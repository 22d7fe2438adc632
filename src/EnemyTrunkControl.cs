/*
 * Runs a trunk enemy that spawns five tentacle children, loses one life per particle hit and
 * reports its end to the score counter like the tentacles do (2 killed, 1 cannon crash, 0
 * unparented invasion, -1 not scored). When killed it detaches its children before destroying
 * itself, so the tentacles live on as free objects. Free tentacles then stop swinging and take
 * double particle damage.
 */
using UnityEngine;

[System.Serializable]
public class EnemyTrunkControl : MonoBehaviour
{
public int itsLevel;
public int itsLife;
public GameObject	itsExplosion;
public GameObject	itsBom;
public GameObject	itsCrash;
public GameObject	itsTentacle1;
public GameObject	itsTentacle2;
public GameObject	itsTentacle3;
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

public virtual void Start ()
{
	var theTentacleposition = new Vector3();

	theTentacleposition = itsTransform.position;
	
	// The tentacles are placed symmetrically below the trunk: the outer pair at x ±0.6, y -0.2,
	// the inner pair at ±0.3, -0.4 and the middle one at 0, -0.6. Each is parented so it moves
	// with the trunk.
	Instantiate( itsTentacle3, theTentacleposition + new Vector3( -0.6f, -0.2f, 0 ), Quaternion.identity ).transform.parent = itsTransform;
	Instantiate( itsTentacle2, theTentacleposition + new Vector3( -0.3f, -0.4f, 0 ), Quaternion.identity ).transform.parent = itsTransform;
	Instantiate( itsTentacle1, theTentacleposition + new Vector3(     0, -0.6f, 0 ), Quaternion.identity ).transform.parent = itsTransform;
	Instantiate( itsTentacle2, theTentacleposition + new Vector3(  0.3f, -0.4f, 0 ), Quaternion.identity ).transform.parent = itsTransform;
	Instantiate( itsTentacle3, theTentacleposition + new Vector3(  0.6f, -0.2f, 0 ), Quaternion.identity ).transform.parent = itsTransform;
}	

// Update is called once per frame
public virtual void Update ()
{
	if( itsLife < 1 )
	{
		itsStatus = 2;

		Instantiate( itsBom, itsTransform.position, Quaternion.identity );
		Instantiate( itsExplosion, itsTransform.position, Quaternion.identity );

		// Without detaching, Destroy would remove the tentacles together with the trunk.
		itsTransform.DetachChildren();
		Destroy( itsTransform.gameObject );
	}
}

public virtual void OnParticleCollision (GameObject other)
{
	itsLife--;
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

	// This destroys the parent, which takes the trunk with it; a trunk without one destroys itself.
	Destroy( itsTransform.parent ? itsTransform.parent.gameObject : itsTransform.gameObject );
}

public virtual void OnDestroy()
{
	if( !itsGameScoreCounter )
	{
		// Each enemy class keeps its own static cache, and this one is shared by all trunks.
		itsGameScoreCounter = GameObject.FindWithTag( "GameWorld" ).GetComponent<GameScoreCounter>();
	}

	if( 0 <= itsStatus )
	{
		itsGameScoreCounter.EnemyDestroyd( itsLevel, itsTransform.position.y, itsStatus );
	}
}
}
