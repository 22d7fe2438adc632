using UnityEngine;

public class HelpTopAction : MonoBehaviour {

    /// <summary>
    /// Forwards the click to the parent, which must carry HelpScreenAction.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        // SendMessage. Execute subject method in the class.
        ((HelpScreenAction)transform.parent.GetComponent(typeof(HelpScreenAction))).HelpTop();
    }
}
