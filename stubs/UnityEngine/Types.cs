// A stand-in for the Unity engine, not Unity: its values, transforms, input, physics, resources and logs,
// written from the calls that the game's scripts make. Turning and JSON are handed on to .NET.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 left => new Vector3(-1, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        internal N.Vector3 N => new N.Vector3(x, y, z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    /// <summary>A rotation; angles in degrees as in Unity, turned by System.Numerics.</summary>
    public struct Quaternion
    {
        internal N.Quaternion q;

        internal Quaternion(N.Quaternion q) => this.q = q;

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        internal static Quaternion Euler(float x, float y, float z) => new Quaternion(
            N.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180));

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp01(t)));

        public override string ToString() => $"({q.X:0.00}, {q.Y:0.00}, {q.Z:0.00}, {q.W:0.00})";
    }

    public class Transform : Component
    {
        internal readonly System.Collections.Generic.List<Transform> children = new System.Collections.Generic.List<Transform>();
        Transform _parent;
        /// <summary>
        /// A plain field that the parent does not affect, so moving a parent leaves its children
        /// where they are, unlike Unity, where position follows the hierarchy.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = new Quaternion(N.Quaternion.Identity);

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = new Quaternion(rotation.q * Quaternion.Euler(xAngle, yAngle, zAngle).q);

        public void LookAt(Transform target) => LookAt(target, new Vector3(0, 1, 0));

        public void LookAt(Transform target, Vector3 worldUp)
        {
            var forward = N.Vector3.Normalize(target.position.N - position.N);
            var right = N.Vector3.Normalize(N.Vector3.Cross(worldUp.N, forward));
            var up = N.Vector3.Cross(forward, right);
            rotation = new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(
                right.X, right.Y, right.Z, 0, up.X, up.Y, up.Z, 0, forward.X, forward.Y, forward.Z, 0, 0, 0, 0, 1)));
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color Lerp(Color from, Color to, float t) => new Color(Mathf.Lerp(from.r, to.r, t),
            Mathf.Lerp(from.g, to.g, t), Mathf.Lerp(from.b, to.b, t), Mathf.Lerp(from.a, to.a, t));
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float Floor(float f) => MathF.Floor(f);
        internal static float Clamp01(float t) => Math.Clamp(t, 0f, 1f);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    /// <summary>Writes to standard output.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => LogError(exception.GetType().Name + ": " + exception.Message);
    }

    /// <summary>Reads Assets/Resources under the current directory, the Unity project folder.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            var file = Path.Combine("Assets", "Resources", path);
            var folder = Path.GetDirectoryName(file);
            bool text = typeof(T) == typeof(TextAsset);
            // Only .json and .txt count as text, and any other type gets an AudioClip from the
            // first other match; Unity reads more text extensions and searches every Resources
            // folder.
            var found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*")
                .FirstOrDefault(f => text == (f.EndsWith(".json") || f.EndsWith(".txt"))) : null;
            if (found == null) return null;
            return (T)(text ? new TextAsset { text = File.ReadAllText(found) } : (Object)new AudioClip { name = Path.GetFileNameWithoutExtension(found) });
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object { }

    /// <summary>The speaker's stand-in: Play writes the clip's name and the volume.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() => Console.WriteLine($"Play {clip?.name ?? "no clip"} at volume {volume}");
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first camera on an active object, whatever its tag or enabled flag, unlike Unity,
        /// which takes an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        /// <summary>Plain and unscaled: the ray starts at the screen point and runs along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(position, new Vector3(0, 0, 1));
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active object on a layer in the mask whose position is within half a unit of the ray.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            var nearest = maxDistance;
            foreach (var o in Engine.objects.Where(o => o.activeSelf && (layerMask & 1 << o.layer) != 0))
            {
                var toObject = o.transform.position.N - ray.origin.N;
                var along = N.Vector3.Dot(toObject, ray.direction.N);
                if (along >= 0 && along <= nearest && (toObject - along * ray.direction.N).Length() <= 0.5f)
                {
                    nearest = along;
                    hitInfo.transform = o.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }

    public enum KeyCode { N, Escape, P }

    /// <summary>The host sets the mouse position and what goes down in the next frame.</summary>
    public static class Input
    {
        static KeyCode? key;
        static int? button;
        public static Vector3 mousePosition { get; set; }
        public static bool GetKeyDown(KeyCode keyCode) => key == keyCode;
        public static bool GetMouseButtonDown(int mouseButton) => button == mouseButton;
        public static void PressKey(KeyCode keyCode) => key = keyCode;
        public static void PressMouseButton(int mouseButton) => button = mouseButton;

        internal static void EndFrame()
        {
            key = null;
            button = null;
        }
    }

    /// <summary>
    /// Empty, unlike Unity's LayerMask, which holds a value and converts to and from int.
    /// </summary>
    public struct LayerMask { }

    public static class Application
    {
        public static void Quit() => Engine.Quitting = true;
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// Public properties are filled as well as public fields, and a private [SerializeField]
        /// field is not, unlike Unity's JsonUtility.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Keeps neither bound, unlike Unity, whose attribute stores min and max.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loaded at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;
    }
}
