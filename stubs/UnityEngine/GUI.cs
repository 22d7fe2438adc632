// Stand-in for the Unity engine: immediate-mode GUI that records what each OnGUI draws in the
// frame, in screen pixels after GUI.matrix and groups.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text;
        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyle
    {
        public string name = "";

        /// <summary>A plain width per character (10 pixels), one line (20 pixels) high.</summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2(10 * (content.text ?? "").Length, 20);
    }

    /// <summary>One thing drawn in a frame: label, texture or slider, its screen rect and what it shows.</summary>
    public class GUIDrawing
    {
        public string kind;
        public Rect rect;
        public string style;
        public string content;
    }

    public static class GUI
    {
        static List<GUIDrawing> theDrawings = new List<GUIDrawing>();
        static readonly Stack<Vector2> theGroups = new Stack<Vector2>();
        static int theSliderCount;
        static Dictionary<int, float> theSlides = new Dictionary<int, float>(), theNextSlides = new Dictionary<int, float>();

        public static Matrix4x4 matrix = Matrix4x4.identity;

        /// <summary>What the last whole frame drew.</summary>
        public static IReadOnlyList<GUIDrawing> LastFrame { get; private set; } = new GUIDrawing[0];

        /// <summary>In the next frame the index-th slider drawn (1 is the first) returns value, as if dragged there.</summary>
        public static void Slide(int index, float value) => theNextSlides[index] = value;

        internal static void Reset()
        {
            LastFrame = new GUIDrawing[0];
            theSlides.Clear();
            theNextSlides.Clear();
        }

        internal static void BeginFrame()
        {
            theDrawings = new List<GUIDrawing>();
            theGroups.Clear();
            theSliderCount = 0;
            (theSlides, theNextSlides) = (theNextSlides, new Dictionary<int, float>());
        }

        internal static void EndFrame() => LastFrame = theDrawings;

        static void Record(string kind, Rect rect, string style, string content)
        {
            var theOffset = theGroups.Aggregate(Vector2.zero, (a, b) => a + b);
            var a = matrix.MultiplyPoint(new Vector3(rect.x + theOffset.x, rect.y + theOffset.y, 0));
            var b = matrix.MultiplyPoint(new Vector3(rect.xMax + theOffset.x, rect.yMax + theOffset.y, 0));
            theDrawings.Add(new GUIDrawing
            {
                kind = kind,
                rect = new Rect(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Abs(b.x - a.x), Mathf.Abs(b.y - a.y)),
                style = style,
                content = content
            });
        }

        public static void Label(Rect position, string text, GUIStyle style) => Record("label", position, style?.name, text);

        public static void DrawTexture(Rect position, Texture image) => Record("texture", position, null, image ? image.name : "");

        public static void BeginGroup(Rect position, Texture image)
        {
            if (image) Record("texture", position, null, image.name);
            theGroups.Push(new Vector2(position.x, position.y));
        }

        public static void EndGroup()
        {
            if (theGroups.Count > 0) theGroups.Pop();
        }

        /// <summary>Returns the value it was given, unless a slide moved this slider.</summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            theSliderCount++;
            if (theSlides.TryGetValue(theSliderCount, out var theSlid)) value = Mathf.Clamp(theSlid, leftValue, rightValue);
            Record("slider", position, slider?.name, value.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
            return value;
        }
    }
}
