// Stand-in for the Unity engine: time, input, logging, application, preferences, resources, assets and the
// components that keep their state only (there is no renderer, physics, audio or particle engine behind them).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, time, timeScale = 1;
        public static int frameCount;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        internal static readonly HashSet<int> up = new HashSet<int>();

        // The host holds no button down.
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonUp(int button) => up.Contains(button);

        /// <summary>Stand-in only: the button counts as released until the end of the frame.</summary>
        public static void SetButtonUp(int button) => up.Add(button);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n')[0]);
    }

    public static class Application
    {
        public static string productName = "Program";
        public static string persistentDataPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), productName);
        public static bool isPlaying = true;

        public static void Quit() => isPlaying = false;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static void SetString(string key, string value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : "";
    }

    /// <summary>Loads from the Resources folder beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Only a TextAsset loads here, from a .txt file; any other type gives null, unlike
            // Unity, which loads every asset type from Resources.
            return typeof(T) == typeof(TextAsset) && File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) { name = path } : null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) => this.text = text;
    }

    public enum CursorMode { Auto }

    public static class Cursor
    {
        /// <summary>Stand-in only: the texture last set.</summary>
        public static Texture2D texture;
        public static void SetCursor(Texture2D cursor, Vector2 hotspot, CursorMode mode) => texture = cursor;
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Width and height are ignored in this stub, whereas Unity makes a texture of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height) };
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Any Camera found counts as main here, unlike Unity, which takes the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main => Object.FindObjectOfType<Camera>();

        /// <summary>Orthographic, one screen unit to one world unit.</summary>
        public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, transform.position.z));
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// A unit cube around the position whatever the collider's shape or scale, unlike Unity,
        /// which sizes bounds from the shape.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.one);
    }

    public class BoxCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class SpriteMask : Behaviour
    {
        public float alphaCutoff = 0.5f;
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Playing only means a clip is set, and it stays true until Stop, unlike Unity, where it
        /// ends when the clip finishes.
        /// </summary>
        public void Play() => isPlaying = clip;
        public void Stop() => isPlaying = false;
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>Stand-in only: the host gives the builder of a scene's objects.</summary>
        public static void Register(string name, Action build) => builders[name] = build;

        /// <summary>Swaps the scene at the end of the frame.</summary>
        public static void LoadScene(string sceneName)
        {
            if (builders.ContainsKey(sceneName))
                PlayerLoop.pendingScene = sceneName;
            else
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
        }
    }
}
