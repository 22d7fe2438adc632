/*
 * Gives a clickable object a pressed look. Pressing moves it to y -0.25, z 4.3 and shrinks it to x
 * 0.45, z 0.9. Releasing restores y -0.21, z 4.25 and a scale of 0.5 and 1. OnEnable applies the
 * released state, so it starts released each time it is enabled.
 */
using UnityEngine;

[System.Serializable]
public class HelpButtonMotor : MonoBehaviour
{
public virtual void OnMouseDown()
{
	var thePosition = transform.localPosition;
	thePosition.y = -0.25f;
	thePosition.z = 4.3f;
	transform.localPosition = thePosition;

	var theScale = transform.localScale;
	theScale.x = 0.45f;
	theScale.z = 0.9f;
	transform.localScale = theScale;
}

public virtual void OnMouseUp()
{
	var thePosition = transform.localPosition;
	thePosition.y = -0.21f;
	thePosition.z = 4.25f;
	transform.localPosition = thePosition;

	var theScale = transform.localScale;
	theScale.x = 0.5f;
	theScale.z = 1;
	transform.localScale = theScale;
}

public virtual void OnEnable()
{
	var thePosition = transform.localPosition;
	thePosition.y = -0.21f;
	thePosition.z = 4.25f;
	transform.localPosition = thePosition;

	var theScale = transform.localScale;
	theScale.x = 0.5f;
	theScale.z = 1;
	transform.localScale = theScale;
}
}
