using UnityEngine;
using System.Collections;

/// <summary>
/// Pages through help texts and shows only the navigation buttons that lead somewhere.
/// </summary>
public class HelpScreenAction : MonoBehaviour {

    public TextAsset[] itsHelpText;
    public GameObject itsMenuController;

    /// <summary>
    /// Static, so the page survives the help screen being destroyed and reopened.
    /// </summary>
    static private int itsPageIndex = 0;

    private TextMesh itsTextMesh;
    private GameObject[] itsHelpButton;

    IEnumerator Start()
    {
        // Initialize.
        itsTextMesh = (TextMesh)transform.Find("HelpText").GetComponent(typeof(TextMesh));
        itsTextMesh.GetComponent<Renderer>().material.color = Color.black;
        // itsHelpText must hold at least one page, and the saved index must still be in range for
        // it.
        itsTextMesh.text = itsHelpText[itsPageIndex].text;

        // Get all the buttons.
        itsHelpButton = new GameObject[5];
        itsHelpButton[0] = transform.Find("CloseButton").gameObject;
        itsHelpButton[1] = transform.Find("NextButton").gameObject;
        itsHelpButton[2] = transform.Find("PrevButton").gameObject;
        itsHelpButton[3] = transform.Find("LastButton").gameObject;
        itsHelpButton[4] = transform.Find("TopButton").gameObject;

        // Hide all the buttons.
        itsHelpButton[0].SetActive(false);
        // Buttons stay hidden for a second so an opening click does not hit them.
        itsHelpButton[1].SetActive(false);
        itsHelpButton[2].SetActive(false);
        itsHelpButton[3].SetActive(false);
        itsHelpButton[4].SetActive(false);

        // Button activation.
        yield return new WaitForSeconds(1.0f);

        // Display the close button.
        itsHelpButton[0].SetActive(true);

        // Check if it is not the last page.
        if (itsPageIndex < (itsHelpText.Length - 1))
        {
            // Display the next and last buttons.
            itsHelpButton[1].SetActive(true);
            // Next and Last appear together, and so do Prev and Top, so each pair is always shown
            // or hidden as one.
            itsHelpButton[3].SetActive(true);
        }

        // Check if it is not the first page.
        if (0 < itsPageIndex)
        {
            // Display the previous and top buttons.
            itsHelpButton[2].SetActive(true);
            itsHelpButton[4].SetActive(true);
        }
    }
	
    // Method SendMessage.
    public void HelpClose()
    {
        // Play the sound of button click
        GetComponent<AudioSource>().Play();

        // Hide all the buttons.
        itsHelpButton[0].SetActive(false);
        itsHelpButton[1].SetActive(false);
        itsHelpButton[2].SetActive(false);
        itsHelpButton[3].SetActive(false);
        itsHelpButton[4].SetActive(false);

        // Start the close sequence.
        StartCoroutine(CloseSequence());
    }
    
    // Method CloseSequence.
    IEnumerator CloseSequence()
    {
        // Move the help plane.
        yield return new WaitForSeconds(0.1f);
        // Moving the plane up removes it from view without waiting for the destroy.
        transform.Translate(0, 30, 0);

        // Show the menu controller.
        yield return new WaitForSeconds(0.05f);
        Instantiate(itsMenuController);
        // Destruction is delayed past the 0.05 wait so the menu exists before this screen goes.
        Destroy(gameObject, 0.2f); 
    }

    // Method SendMessage.
    public void HelpNext()
    {
        // Check if it can proceed to the next page.
        if (itsPageIndex < (itsHelpText.Length - 1))
        {
            // Play the sound of button click
            GetComponent<AudioSource>().Play();

            // Proceed to the next page.
            itsPageIndex = itsPageIndex + 1;
            // Only the crossings are handled: leaving page 0 reveals Prev/Top, reaching the last
            // page hides Next/Last.
            itsTextMesh.text = itsHelpText[itsPageIndex].text;

            // Check if it is the second page.
            if (itsPageIndex == 1)
            {
                itsHelpButton[2].SetActive(true);
                itsHelpButton[4].SetActive(true);
            }

            // Check if it is the last page.
            if (itsPageIndex == itsHelpText.Length - 1)
            {
                itsHelpButton[1].SetActive(false);
                itsHelpButton[3].SetActive(false);
            }
        }
    }

    // Method SendMessage.
    public void HelpLast()
    {
        // Check if it can proceed to the next page.
        if (itsPageIndex < (itsHelpText.Length - 1))
        {
            // Play the sound of button click
            GetComponent<AudioSource>().Play();

            // Proceed to the last page.
            itsPageIndex = itsHelpText.Length - 1;
            // Jumping to the end sets both pairs directly instead of relying on crossing checks.
            itsTextMesh.text = itsHelpText[itsPageIndex].text;
            itsHelpButton[2].SetActive(true);
            itsHelpButton[4].SetActive(true);

            // Hide the buttons.
            itsHelpButton[1].SetActive(false);
            itsHelpButton[3].SetActive(false);
        }
    }

    // Method SendMessage.
    public void HelpPrev()
    {
        // Check if it can come back to the previous page.
        if (0 < itsPageIndex)
        {
            // Play the sound of button click
            GetComponent<AudioSource>().Play();

            // Come back to the previous page.
            itsPageIndex = itsPageIndex - 1;
            itsTextMesh.text = itsHelpText[itsPageIndex].text;

            // Check if it is the second last page.
            if (itsPageIndex == itsHelpText.Length - 2)
            {
                itsHelpButton[1].SetActive(true);
                itsHelpButton[3].SetActive(true);
            }

            // Check if it is the first page.
            if (itsPageIndex == 0)
            {
                itsHelpButton[2].SetActive(false);
                itsHelpButton[4].SetActive(false);
            }
        }
    }

    // Method SendMessage.
    public void HelpTop()
    {
        // Check if it can come back to the previous page.
        if (0 < itsPageIndex)
        {
            // Play the sound of button click
            GetComponent<AudioSource>().Play();

            // Come back to the first page.
            itsPageIndex = 0;
            // Jumping to the start sets both pairs directly as well.
            itsTextMesh.text = itsHelpText[itsPageIndex].text;
            itsHelpButton[1].SetActive(true);
            itsHelpButton[3].SetActive(true);

            // Hide the buttons.
            itsHelpButton[2].SetActive(false);
            itsHelpButton[4].SetActive(false);
        }
    }
}
