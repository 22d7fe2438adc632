using UnityEngine;
using System.Collections;

/// <summary>
/// Saves one desktop screenshot per frame for a requested number of frames, through whichever
/// instance woke last.
/// </summary>
public class ScreenCapture : MonoBehaviour {

    static private ScreenCapture itsInstance;
    /// <summary>
    /// The path is built once per run; files are named ScreenShot plus the frame number.
    /// </summary>
    static private string itsCapturePath = string.Empty;
    static private int itsCaptureCount = 0;

    // Called when the object is initiated.
    public void Awake()
    {
        // Check.
        if (itsCapturePath == string.Empty)
        {
            // Initialize.
            itsCapturePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + "/ScreenShot";
        }

        // Save.
        itsInstance = this;
    }

    // Called each frame update.
    public void LateUpdate()
    {
        // Check.
        if ((itsInstance == this) && (0 < itsCaptureCount))
        {
            // Adjust count.
            itsCaptureCount--;

            // Capture.
            StartCoroutine(CaptureSequence());
        }
    }

    // Called from this object.
    public IEnumerator CaptureSequence()
    {
        // Save a screenshot.
        yield return new WaitForEndOfFrame();
        // Waiting for end of frame captures the finished image, including GUI drawn after
        // LateUpdate.
        UnityEngine.ScreenCapture.CaptureScreenshot(itsCapturePath + Time.frameCount + ".png");
    }

    // Class method.
    static public void Capture(int theFrames)
    {
        // Set a greater frame count to the current capture count.
        itsCaptureCount = Mathf.Max(theFrames, itsCaptureCount);
    }
}
