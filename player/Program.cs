// The start: loads the scene on the engine stand-in and turns typed commands, one a line, into
// input; prints the screen after each wait and when the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Frame last printed, or -1 before any print; Main compares it with Time.frameCount so that a
    /// quit right after a wait does not print that frame twice.
    /// </summary>
    static int theLastPrinted = -1;

    public static int Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Scene.Load();
        string theLine;
        while (!World.HasQuit && (theLine = Console.ReadLine()) != null) Execute(theLine);
        // The screen prints here only on a quit, not when input runs out, and only if no wait has
        // already printed this frame.
        if (World.HasQuit && theLastPrinted != Time.frameCount) Console.Write(ScreenText());
        World.End();
        return 0;
    }

    /// <summary>
    /// With the invariant culture "0.5" parses on any machine, while "0,5" fails.
    /// </summary>
    static bool Number(string text, out float value) =>
        float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>Runs one command line; a line that is no command, or names no object, prints an error.</summary>
    public static void Execute(string line)
    {
        var theWords = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (theWords.Length == 0) return;
        float a = 0, b = 0;
        var theCommand = theWords[0];
        // Parses the numbers each command needs: "wait 0.5" sets a to 0.5, "axis H -1" sets only b
        // to -1, and "resize 800 600" sets both. Click, hold and release take a name, and any
        // other word count fails.
        var theOk = theWords.Length switch
        {
            2 => theCommand is "click" or "hold" or "release" || Number(theWords[1], out a),
            3 => theCommand is "axis" ? Number(theWords[2], out b) : Number(theWords[1], out a) && Number(theWords[2], out b),
            _ => false
        };
        if (theOk)
        {
            // A line that passes the check but fits no case, such as "jump 3" or "hold Jump",
            // falls through to the error below.
            switch (theCommand, theWords.Length)
            {
                case ("wait", 2):
                    World.Run(a);
                    Console.Write(ScreenText());
                    theLastPrinted = Time.frameCount;
                    return;
                case ("click", 2):
                    if (!World.Click(theWords[1])) Console.WriteLine($"error: no active object named {theWords[1]} with a collider");
                    return;
                case ("hold" or "release", 2) when theWords[1] is "Fire" or "Void":
                    Input.SetButton(theWords[1], theCommand == "hold");
                    return;
                case ("axis", 3):
                    Input.SetAxis(theWords[1], b);
                    return;
                case ("slide", 3):
                    // The cast to int truncates, so "slide 1.9 0.5" moves the first slider drawn
                    // in the next frame.
                    GUI.Slide((int)a, b);
                    return;
                case ("resize", 3):
                    (Screen.width, Screen.height) = ((int)a, (int)b);
                    return;
                case ("capture", 2):
                    global::ScreenCapture.Capture((int)a);
                    return;
            }
        }
        Console.WriteLine($"error: not a command: {line}");
    }

    static string F(float f) => f.ToString("F2", CultureInfo.InvariantCulture);
    /// <summary>
    /// Math.Round uses banker's rounding, so 12.6 prints 13 and 2.5 prints 2.
    /// </summary>
    static string R(Rect r) => $"{Math.Round(r.x)},{Math.Round(r.y)} {Math.Round(r.width)}x{Math.Round(r.height)}";

    /// <summary>What the last frame showed, a line each.</summary>
    public static string ScreenText()
    {
        // For example "-- time 1.50 frame 90".
        var theText = new StringBuilder($"-- time {F(Time.time)} frame {Time.frameCount}\n");
        foreach (var d in GUI.LastFrame)
            theText.Append(d.kind == "label" ? $"label {R(d.rect)} {d.style} {d.content}\n" : $"{d.kind} {R(d.rect)} {d.content}\n");
        // The three passes group the output: all text meshes first, then enabled renderers with
        // their positions, then emitters that hold particles. An object with none of these prints
        // nothing.
        var theObjects = UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>().ToArray();
        // Newlines become the two characters \n, so each entry stays on one line.
        foreach (var o in theObjects)
            if (o.GetComponent<TextMesh>() is { } t) theText.Append($"text {o.name} {t.text.Replace("\n", "\\n")}\n");
        foreach (var o in theObjects)
            if (o.GetComponent<Renderer>() is { enabled: true })
                theText.Append($"object {o.name} {F(o.transform.position.x)},{F(o.transform.position.y)},{F(o.transform.position.z)}\n");
        foreach (var o in theObjects)
            if (o.GetComponent<ParticleEmitter>() is { particleCount: > 0 } p) theText.Append($"particles {o.name} {p.particleCount}\n");
        return theText.ToString();
    }
}
