/*
 * Clicking this object calls HelpNext on the parent's HelpScreenAction.
 */
using UnityEngine;

[System.Serializable]
public class HelpNextAction : MonoBehaviour
{
public virtual void OnMouseUpAsButton()
{
	((HelpScreenAction)transform.parent.GetComponent( typeof(HelpScreenAction) )).HelpNext();
}
}
