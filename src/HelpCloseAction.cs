/*
 * Clicking this object calls HelpClose on the parent's HelpScreenAction.
 */
using UnityEngine;

[System.Serializable]
public class HelpCloseAction : MonoBehaviour
{
public virtual void OnMouseUpAsButton()
{
	((HelpScreenAction)transform.parent.GetComponent( typeof(HelpScreenAction) )).HelpClose();
}
}
