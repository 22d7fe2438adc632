using UnityEngine;

/// <summary>
/// Keeps the top five scores in saved settings and draws them while the menu is open, blinking a
/// new record.
/// </summary>
public class RecordManagerAction : MonoBehaviour {

    public Texture itsBackPicture;

    public GUIStyle itsHiscoreStyle;
    public GUIStyle itsHighlightStyle;

    private bool isMenuPresent;
    private bool isGameBusy;

    /// <summary>
    /// Six slots, one more than the five that are saved, so shifting a score down from the fifth
    /// slot stays in bounds.
    /// </summary>
    private int[] itsHighScore = new int[6];
    private int itsHighlightIndex;
    private float itsBlinkLimit;

    private Matrix4x4 itsGuiMatrix;             // On-Screen display matrix.

	// Use this for initialization
	void Awake () {
	
        // Initialize.
        isMenuPresent = false;
        isGameBusy = false;
        itsHighScore[0] = PlayerPrefs.GetInt("BestRecord01", 0);
        itsHighScore[1] = PlayerPrefs.GetInt("BestRecord02", 0);
        itsHighScore[2] = PlayerPrefs.GetInt("BestRecord03", 0);
        itsHighScore[3] = PlayerPrefs.GetInt("BestRecord04", 0);
        itsHighScore[4] = PlayerPrefs.GetInt("BestRecord05", 0);
        // -1 means no new record to highlight.
        itsHighlightIndex = -1;
        itsBlinkLimit = 0;
	}

    // Use this for initialization.
    void Start () {
        
        // Get gui matrix.
        itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
    }

    // Update is called once per frame.
    void OnGUI () {

        // Local variables.
        int theIndex = 0;

        // Check.
        if (isMenuPresent)
        {
            // Draw background.
            GUI.matrix = itsGuiMatrix;
            // Coordinates are in the 800-wide layout space that the gui matrix scales to the
            // screen.
            GUI.BeginGroup(new Rect(660, 20, 120, 210), itsBackPicture);

            // Loop for five times.
            for (theIndex = 0; theIndex < 5; theIndex++)
            {
                // Highlight the new record.
                if (theIndex == itsHighlightIndex)
                {
                    if (Time.time <= itsBlinkLimit)
                    {
                        // Blinks on for a quarter second out of every half second until the limit
                        // passes, then stays lit.
                        if (0.25f < Mathf.Repeat(itsBlinkLimit - Time.time, 0.5f))
                        {
                            GUI.Label(new Rect(15, (theIndex * 35) + 30, 90, 35), itsHighScore[theIndex].ToString(), itsHighlightStyle);
                        }
                    }
                    else
                    {
                        GUI.Label(new Rect(15, (theIndex * 35) + 30, 90, 35), itsHighScore[theIndex].ToString(), itsHighlightStyle);
                    }
                }
                else
                {
                    GUI.Label(new Rect(15, (theIndex * 35) + 30, 90, 35), itsHighScore[theIndex].ToString(), itsHiscoreStyle);
                }
            }
            GUI.EndGroup();
        }
	}

    // Method SendMessage (OpenMenu).
    public void MenuOpen()
    {
        // Open the menu.
        isMenuPresent = true;

        // Blink it for a while if there is a highlight.
        if (0 <= itsHighlightIndex)
        {
            // The blink starts when the menu opens, not when the score is set, so it is seen after
            // the game ends.
            itsBlinkLimit = Time.time + 2.0f;
        }
    }

    // Method SendMessage.
    public void MenuClose()
    {
        // Close the menu.
        isMenuPresent = false;
    }

    // Method SendMessage.
    public void GameStart()
    {
        // Activate.
        isGameBusy = true;

        // Close the new record notice.
        itsHighlightIndex = -1;
    }

    // Method SendMessage.
    public void GameEnd(int theScore)
    {
        // Local variables.
        int theIndex = 0;

        // Check.
        for (theIndex = 4; 0 <= theIndex; theIndex--)
        {
            // Add the new record when it is higher than the high score at that position.
            if (itsHighScore[theIndex] < theScore)
            {
                // Add a new record.
                itsHighScore[theIndex + 1] = itsHighScore[theIndex];
                // Scanning from the bottom, the score moves up past each lower entry while the
                // displaced one shifts down; e.g. scores 50,40,30,20,10 and 35 give 50,40,35,30,20
                // with index 2 highlighted.
                itsHighScore[theIndex] = theScore;
                itsHighlightIndex = theIndex;
            }
        }

        // Save the high score.
        if (0 <= itsHighlightIndex)
        {
            // Only five slots are written; the sixth only catches the entry pushed off the table.
            PlayerPrefs.SetInt("BestRecord01", itsHighScore[0]);
            PlayerPrefs.SetInt("BestRecord02", itsHighScore[1]);
            PlayerPrefs.SetInt("BestRecord03", itsHighScore[2]);
            PlayerPrefs.SetInt("BestRecord04", itsHighScore[3]);
            PlayerPrefs.SetInt("BestRecord05", itsHighScore[4]);
            PlayerPrefs.Save();
        }

        // Deactivate.
        isGameBusy = false;
    }

    // Method SendMessage.
    public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix)
    {
        // Set the gui matrix.
        itsGuiMatrix = theGuiMatrix;
    }
}
