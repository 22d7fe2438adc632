/*
 * Bobs a parented object up and down around its starting local y, scaled by itsAmp. An unparented
 * object stays where it is.
 */
using UnityEngine;

[System.Serializable]
public class EnemyTentacleSwing : MonoBehaviour
{
public float	itsAmp;

private Transform	itsTransform;
private float		itsPosY;
private float		itsOffsetY;
private float		itsSpeedY;

// Use this for initialization
public virtual void Start ()
{
	itsTransform = transform;
	itsPosY = itsTransform.localPosition.y;
	itsOffsetY = 0;
	itsSpeedY = 7;
}

// Update is called once per frame
public virtual void Update ()
{
	if( itsTransform.parent )
	{
		// The offset starts at 0 rising at 7 per second, then bounces between about -1 and 1 at 2
		// per second. With itsAmp 0.1 the y swings about 0.1 either way.
		if( !(-1 <= itsOffsetY) )
		{
			itsSpeedY = 2;
		}

		if( !(1 >= itsOffsetY) )
		{
			itsSpeedY = -2;
		}	

		itsOffsetY += ( itsSpeedY * Time.deltaTime );

		var	theNewY = ( itsPosY + ( itsOffsetY * itsAmp ) );
		var	theLocalPosition = itsTransform.localPosition;

		theLocalPosition.y = theNewY;

		itsTransform.localPosition = theLocalPosition;
	}	
}
}
