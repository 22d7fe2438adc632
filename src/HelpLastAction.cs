/*
 * Clicking this object calls HelpLast on the parent's HelpScreenAction.
 */
using UnityEngine;

[System.Serializable]
public class HelpLastAction : MonoBehaviour
{
public virtual void OnMouseUpAsButton()
{
	((HelpScreenAction)transform.parent.GetComponent( typeof(HelpScreenAction) )).HelpLast();
}
}
