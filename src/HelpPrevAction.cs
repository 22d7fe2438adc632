/*
 * Clicking this object calls HelpPrev on the parent's HelpScreenAction.
 */
using UnityEngine;

[System.Serializable]
public class HelpPrevAction : MonoBehaviour
{
public virtual void OnMouseUpAsButton()
{
	((HelpScreenAction)transform.parent.GetComponent( typeof(HelpScreenAction) )).HelpPrev();
}
}
