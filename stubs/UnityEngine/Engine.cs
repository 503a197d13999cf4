// Stand-in for the Unity engine's services: time, log, pointer and ray casts, screen, saved
// settings, resources, events, scene loading and web posts, as the game calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white
        {
            get { return new Color(1, 1, 1); }
        }
        public static Color gray
        {
            get { return new Color(0.5f, 0.5f, 0.5f); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    public static class Time
    {
        /// <summary>
        /// Unlike Unity, where deltaTime is a read-only property that changes each frame, this is a
        /// field fixed at PlayerLoop's 0.02 s step.
        /// </summary>
        public static float deltaTime = PlayerLoop.deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("log: " + message);
        }
    }

    /// <summary>
    /// The pointer is pressed on the frame PlayerLoop.Tap runs.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition
        {
            // This is always zero here, where Unity gives the pointer's position in pixels.
            // ScreenPointToRay and Raycast in this stub ignore the position and the ray as well.
            get { return new Vector3(); }
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && PlayerLoop.pointer != null;
        }
    }

    public struct Ray { }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray();
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public struct RaycastHit2D
    {
        public Transform transform;
    }

    /// <summary>
    /// A ray hits the object under the pointer when it is active and its collider is on.
    /// </summary>
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { transform = Hit<Collider>() };
            return hit.transform != null;
        }

        internal static Transform Hit<T>() where T : Behaviour
        {
            T collider = PlayerLoop.pointer?.GetComponent<T>();
            return collider != null && collider.enabled && collider.gameObject.activeInHierarchy ? collider.transform : null;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D GetRayIntersection(Ray ray)
        {
            return new RaycastHit2D { transform = Physics.Hit<Collider2D>() };
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 750;
        public static int height { get; private set; } = 1334;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    /// <summary>
    /// Kept in memory only, for as long as the process runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    /// <summary>
    /// Reads the Resources folder beside the program: text files as TextAsset, JSON as the type asked.
    /// </summary>
    public static class Resources
    {
        static string Folder(string path)
        {
            return Path.Combine(AppContext.BaseDirectory, "Resources", path);
        }

        public static T Load<T>(string path) where T : Object
        {
            // If the folder does not exist, Directory.GetFiles throws here, whereas Unity's
            // Resources.Load returns null.
            string[] files = Directory.GetFiles(Path.GetDirectoryName(Folder(path)), Path.GetFileName(path) + ".*");
            return files.Length == 0 ? null : Read<T>(files[0]);
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            return Array.ConvertAll(Directory.GetFiles(Folder(path)), Read<T>);
        }

        static T Read<T>(string file) where T : Object
        {
            string text = File.ReadAllText(file);
            Object asset = typeof(T) == typeof(TextAsset) ? new TextAsset(text) : JsonUtility.FromJson<T>(text);
            asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter() },
        };

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, options);
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, int value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value.ToString()));
        }
    }

    /// <summary>
    /// A form posted with HttpClient; a coroutine that yields it goes on when the answer is in.
    /// </summary>
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<HttpResponseMessage> post;

        public WWW(string url, WWWForm form)
        {
            post = client.PostAsync(url, new FormUrlEncodedContent(form.fields));
        }

        public override bool keepWaiting
        {
            get { return !post.IsCompleted; }
        }

        public string error
        {
            get
            {
                if (!post.IsCompletedSuccessfully)
                {
                    return post.Exception?.GetBaseException().Message ?? "timed out";
                }
                return post.Result.IsSuccessStatusCode ? null : post.Result.StatusCode.ToString();
            }
        }

        public string text
        {
            get { return post.Result.Content.ReadAsStringAsync().Result; }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call)
        {
            calls += call;
        }

        public void Invoke()
        {
            calls?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene the game asked for last; the host ends the stage on it.
        /// </summary>
        public static string loaded;

        public static void LoadScene(string sceneName)
        {
            // This only records the name, unlike Unity, which unloads the current objects and
            // loads that scene. Here the current objects go on running.
            loaded = sceneName;
        }
    }
}

// Namespaces the game's files only name in a using.
namespace UnityEngine.UI
{
    internal static class Namespace { }
}

namespace UnityEngine.EventSystems
{
    internal static class Namespace { }
}
