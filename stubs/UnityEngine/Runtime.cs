// Stand-in for the Unity engine: time, input, screen, application, log, saved settings and the
// yield instructions of coroutines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>60 frames a second of game time, run as fast as the machine goes.</summary>
    public static class Time
    {
        /// <summary>
        /// Every frame lasts exactly one sixtieth of a second in this stub, unlike Unity, where
        /// deltaTime varies with the real frame time.
        /// </summary>
        public const float deltaTime = 1f / 60;
        public static int frameCount { get; private set; }
        internal static double exactTime => frameCount / 60.0;
        public static float time => (float)exactTime;

        internal static void Reset() => frameCount = 0;
        internal static void NextFrame() => frameCount++;
    }

    /// <summary>Buttons and axes hold the state that the start's commands set.</summary>
    public static class Input
    {
        static readonly HashSet<string> theButtons = new HashSet<string>();
        static readonly Dictionary<string, float> theAxes = new Dictionary<string, float>();

        /// <summary>
        /// An unknown button or axis reads as up or zero in this stub, unlike Unity, which throws
        /// for a name that is not set up in its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => theButtons.Contains(buttonName);
        public static float GetAxis(string axisName) => theAxes.TryGetValue(axisName, out var v) ? v : 0;

        public static void SetButton(string buttonName, bool down)
        {
            if (down) theButtons.Add(buttonName);
            else theButtons.Remove(buttonName);
        }

        public static void SetAxis(string axisName, float value) => theAxes[axisName] = value;

        internal static void Reset()
        {
            theButtons.Clear();
            theAxes.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain settable fields in this stub, unlike Unity, where width and height are
        /// read-only and follow the real window.
        /// </summary>
        public static int width = 800;
        public static int height = 600;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        /// <summary>A built player, not the editor.</summary>
        public static bool isEditor => false;

        /// <summary>Ends the run after this frame.</summary>
        public static void Quit() => World.HasQuit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("log: " + message);
    }

    /// <summary>A plain key=value text file at PLAYERPREFS_PATH, else ~/.config/unity3d/prefs; read at first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> theValues;

        static string ThePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is { Length: > 0 } p
            ? p
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "prefs");

        static Dictionary<string, string> Values
        {
            get
            {
                if (theValues != null) return theValues;
                theValues = new Dictionary<string, string>();
                if (File.Exists(ThePath))
                    foreach (var theLine in File.ReadAllLines(ThePath))
                    {
                        var theSplit = theLine.IndexOf('=');
                        if (theSplit > 0) theValues[theLine.Substring(0, theSplit)] = theLine.Substring(theSplit + 1);
                    }
                return theValues;
            }
        }

        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;

        public static void SetFloat(string key, float value) => Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void Save()
        {
            if (theValues == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(ThePath)));
            File.WriteAllLines(ThePath, theValues.Select(p => p.Key + "=" + p.Value));
        }

        /// <summary>A new run reads the file again at first use.</summary>
        internal static void Forget() => theValues = null;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
