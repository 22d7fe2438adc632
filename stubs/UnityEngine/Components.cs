// Stand-in for the Unity engine: rendering, audio, camera and asset components. No pixels and no
// sound are made; each keeps the state the game reads.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string name, string text) { this.name = name; this.text = text; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material { get; private set; } = new Material();

        internal override void CopySettings(Component source)
        {
            var theSource = (Renderer)source;
            enabled = theSource.enabled;
            material = new Material { color = theSource.material.color };
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector4[] tangents = new Vector4[0];
        public Vector2[] uv = new Vector2[0];
        public Vector3 boundsMin, boundsMax;

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            triangles = new int[0];
            tangents = new Vector4[0];
            uv = new Vector2[0];
        }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0) return;
            boundsMin = new Vector3(vertices.Min(v => v.x), vertices.Min(v => v.y), vertices.Min(v => v.z));
            boundsMax = new Vector3(vertices.Max(v => v.x), vertices.Max(v => v.y), vertices.Max(v => v.z));
        }

        /// <summary>Each vertex's normal: the sum of its triangles' face normals, made unit length.</summary>
        public void RecalculateNormals()
        {
            normals = new Vector3[vertices.Length];
            for (var i = 0; i + 2 < triangles.Length; i += 3)
            {
                Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
                Vector3 u = b - a, w = c - a;
                var theFace = new Vector3(u.y * w.z - u.z * w.y, u.z * w.x - u.x * w.z, u.x * w.y - u.y * w.x);
                for (var k = 0; k < 3; k++) normals[triangles[i + k]] += theFace;
            }
            for (var i = 0; i < normals.Length; i++)
            {
                var n = normals[i];
                var theLength = (float)Math.Sqrt(n.x * n.x + n.y * n.y + n.z * n.z);
                if (theLength > 0) normals[i] = n * (1 / theLength);
            }
        }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; private set; } = new Mesh();

        internal override void CopySettings(Component source)
        {
            var theSource = ((MeshFilter)source).mesh;
            mesh = new Mesh
            {
                vertices = (Vector3[])theSource.vertices.Clone(), triangles = (int[])theSource.triangles.Clone(),
                tangents = (Vector4[])theSource.tangents.Clone(), uv = (Vector2[])theSource.uv.Clone()
            };
        }
    }

    public class TextMesh : Component
    {
        public string text = "";

        internal override void CopySettings(Component source) => text = ((TextMesh)source).text;
    }

    /// <summary>An orthographic camera: orthographicSize is half the height of the field it shows.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Starts at 15 in this stub; a new Unity camera starts at 5.
        /// </summary>
        public float orthographicSize = 15;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        /// <summary>Screen pixels from the bottom left; z is the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Unlike Unity, which projects through the camera's full transform, this stub ignores
            // the camera's rotation and always maps orthographically. With the camera at (0, 15,
            // -10), size 15 and an 800x600 screen, world (0, 0, 0) lands at (400, 0, 10).
            var theCentre = transform.position;
            var theHalfWidth = orthographicSize * Screen.width / Screen.height;
            return new Vector3(
                (position.x - theCentre.x) / theHalfWidth * Screen.width / 2 + Screen.width / 2f,
                (position.y - theCentre.y) / orthographicSize * Screen.height / 2 + Screen.height / 2f,
                position.z - theCentre.z);
        }

        internal override void CopySettings(Component source) => orthographicSize = ((Camera)source).orthographicSize;
    }

    /// <summary>A silent placeholder clip with a length in seconds.</summary>
    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool playOnAwake;
        double itsPlayingUntil = -1;

        /// <summary>True until the clip's length has passed since it was played.</summary>
        public bool isPlaying => Time.exactTime < itsPlayingUntil;

        public void Play() => itsPlayingUntil = Time.exactTime + (clip ? clip.length : 0);
        public void Stop() => itsPlayingUntil = -1;

        /// <summary>
        /// volumeScale is ignored in this stub, while Unity scales the shot's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot, float volumeScale) =>
            itsPlayingUntil = Math.Max(itsPlayingUntil, Time.exactTime + (oneShot ? oneShot.length : 0));

        internal override void OnWake()
        {
            if (playOnAwake) Play();
        }

        internal override void CopySettings(Component source)
        {
            var theSource = (AudioSource)source;
            clip = theSource.clip;
            playOnAwake = theSource.playOnAwake;
        }
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a blank PNG of the screen's size at that path.</summary>
        public static void CaptureScreenshot(string filename)
        {
            // Unlike Unity, which saves the rendered frame at the end of the frame, this stub
            // writes a blank image at once, sized to the screen.
            int w = Screen.width, h = Screen.height;
            var theRows = new byte[(w * 3 + 1) * h];
            using var theFile = new MemoryStream();
            theFile.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            var theHeader = new byte[13];
            BigEndian(theHeader, 0, w);
            BigEndian(theHeader, 4, h);
            theHeader[8] = 8;
            theHeader[9] = 2;
            Chunk(theFile, "IHDR", theHeader);
            using (var theData = new MemoryStream())
            {
                using (var theZlib = new ZLibStream(theData, CompressionLevel.Optimal, true)) theZlib.Write(theRows);
                Chunk(theFile, "IDAT", theData.ToArray());
            }
            Chunk(theFile, "IEND", new byte[0]);
            var theFolder = Path.GetDirectoryName(Path.GetFullPath(filename));
            Directory.CreateDirectory(theFolder);
            File.WriteAllBytes(filename, theFile.ToArray());
        }

        static void BigEndian(byte[] buffer, int at, int value)
        {
            for (var i = 0; i < 4; i++) buffer[at + i] = (byte)(value >> (24 - 8 * i));
        }

        static void Chunk(Stream stream, string type, byte[] data)
        {
            var theBytes = new byte[data.Length + 12];
            BigEndian(theBytes, 0, data.Length);
            for (var i = 0; i < 4; i++) theBytes[4 + i] = (byte)type[i];
            data.CopyTo(theBytes, 8);
            uint theCrc = 0xFFFFFFFF;
            for (var i = 4; i < data.Length + 8; i++)
            {
                theCrc ^= theBytes[i];
                for (var k = 0; k < 8; k++) theCrc = (theCrc & 1) != 0 ? 0xEDB88320 ^ (theCrc >> 1) : theCrc >> 1;
            }
            BigEndian(theBytes, data.Length + 8, (int)~theCrc);
            stream.Write(theBytes);
        }
    }
}
