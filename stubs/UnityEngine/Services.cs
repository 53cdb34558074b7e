// Stand-in for the Unity engine (Unity is not on these machines): time, input, camera, screen,
// application, logging, PlayerPrefs, Resources, JsonUtility and scene management.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>The stand-in's fixed frame step, before timeScale.</summary>
        public const float FrameStep = 1f / 30f;
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime => FrameStep;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        internal static void BeginFrame()
        {
            // Each frame moves time on by a fixed 1/30 s times timeScale, unlike Unity, which
            // measures the real time between frames; realtimeSinceStartup follows these same fixed
            // steps.
            deltaTime = FrameStep * timeScale;
            time += deltaTime;
            unscaledTime += FrameStep;
            frameCount++;
        }
        internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; unscaledTime = 0; frameCount = 0; fixedDeltaTime = 0.02f; }
    }

    public enum KeyCode { None, Escape, A, Space, Return, Backspace }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
        public int tapCount { get; internal set; }
    }

    /// <summary>Input as the host sets it each frame; the first touch mirrors the mouse.</summary>
    public static class Input
    {
        internal static bool Pressed, WasPressed;
        internal static Vector3 Pointer, LastPointer;
        internal static readonly HashSet<KeyCode> KeysQueued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> _keysDown = new HashSet<KeyCode>();
        static bool _down, _up;
        static int _tapCount;
        static float _lastTapTime = -10;
        static Vector3 _lastTapPos;
        static List<Collider2D> _mouseTargets = new List<Collider2D>();

        public static Vector3 mousePosition => Pointer;
        /// <summary>
        /// Any button but 0 always reads false, and GetKey is true only in the frame a key was
        /// queued, like GetKeyDown, while in Unity GetKey stays true every frame the key is held.
        /// </summary>
        public static bool GetMouseButtonDown(int b) => b == 0 && _down;
        public static bool GetMouseButtonUp(int b) => b == 0 && _up;
        public static bool GetMouseButton(int b) => b == 0 && Pressed;
        public static bool GetKeyDown(KeyCode k) => _keysDown.Contains(k);
        public static bool GetKey(KeyCode k) => _keysDown.Contains(k);
        public static bool touchSupported => true;
        public static int touchCount => Pressed || _up ? 1 : 0;
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchCount) throw new ArgumentException("Index out of bounds.");
            return new Touch
            {
                fingerId = 0,
                position = Pointer,
                deltaPosition = Pointer - LastPointer,
                tapCount = _tapCount,
                phase = _down ? TouchPhase.Began : _up ? TouchPhase.Ended
                    : (Pointer - LastPointer).sqrMagnitude > 1e-6f ? TouchPhase.Moved : TouchPhase.Stationary
            };
        }

        internal static void BeginFrame()
        {
            _down = Pressed && !WasPressed;
            _up = !Pressed && WasPressed;
            WasPressed = Pressed;
            if (_down)
            {
                bool quick = Time.unscaledTime - _lastTapTime < 0.3f && (Pointer - _lastTapPos).magnitude < 60;
                _tapCount = quick ? _tapCount + 1 : 1;
                _lastTapTime = Time.unscaledTime; _lastTapPos = Pointer;
            }
            _keysDown.Clear();
            foreach (var k in KeysQueued) _keysDown.Add(k);
            KeysQueued.Clear();
        }
        internal static void EndFrame() => LastPointer = Pointer;

        /// <summary>OnMouseDown to the topmost collider under the pointer, then OnMouseDrag and OnMouseUp.</summary>
        internal static void SendMouseMessages()
        {
            // OnMouseEnter, OnMouseOver, OnMouseExit and OnMouseUpAsButton, which Unity also
            // sends, never come from here.
            if (_down && Camera.main != null)
            {
                Vector2 world = Camera.main.ScreenToWorldPoint(Pointer);
                var hit = Physics2D.Topmost(Physics2D.All().Where(c => c.OverlapPoint(world)));
                _mouseTargets = hit == null ? new List<Collider2D>() : new List<Collider2D> { hit };
                foreach (var c in _mouseTargets) Runtime.Send(c.gameObject, "OnMouseDown", null, true);
            }
            else if (Pressed)
                foreach (var c in _mouseTargets.Where(c => c && c.gameObject.activeInHierarchy)) Runtime.Send(c.gameObject, "OnMouseDrag", null, true);
            if (_up)
            {
                // As in Unity, no message reaches an object deactivated while it was held.
                foreach (var c in _mouseTargets.Where(c => c && c.gameObject.activeInHierarchy)) Runtime.Send(c.gameObject, "OnMouseUp", null, true);
                _mouseTargets.Clear();
            }
        }
        internal static void Reset()
        {
            Pressed = WasPressed = _down = _up = false; Pointer = LastPointer = Vector3.zero;
            KeysQueued.Clear(); _keysDown.Clear(); _mouseTargets.Clear(); _tapCount = 0; _lastTapTime = -10;
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
    }

    /// <summary>An orthographic camera looking down +z; the screen is 1080x1920 pixels.</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public Color backgroundColor;
        public static Camera main =>
            GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        float UnitsPerPixel => orthographicSize * 2 / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            // Only the camera's position counts: its rotation and the orthographic flag are
            // ignored, where Unity uses the camera's full transform and projection.
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English, Unknown }
    public enum RuntimePlatform { Android, IPhonePlayer, WindowsPlayer, LinuxPlayer }

    public static class Application
    {
        public static string persistentDataPath => Host.DataPath;
        /// <summary>
        /// Both paths give the same host folder and the platform always reads as mobile Android,
        /// whatever machine runs this; in Unity the two paths differ.
        /// </summary>
        public static string dataPath => Host.DataPath;
        public static SystemLanguage systemLanguage => Host.Language;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static bool isMobilePlatform => true;
        public static void Quit() { Host.QuitRequested = true; Host.Log("[app] Quit"); }
        /// <summary>No browser or store here: the address is printed.</summary>
        public static void OpenURL(string url) => Host.Log("[app] OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Log(message?.ToString() ?? "Null");
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Host.Log("Warning: " + message);
        public static void LogError(object message) => Host.Log("Error: " + message);
        public static void LogException(Exception e) => Host.Exception(e);
    }

    /// <summary>Kept in memory for the life of the process.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public static bool HasKey(string k) => _values.ContainsKey(k);
        public static int GetInt(string k, int d = 0) => _values.TryGetValue(k, out var v) && v is int i ? i : d;
        public static float GetFloat(string k, float d = 0) => _values.TryGetValue(k, out var v) && v is float f ? f : d;
        public static string GetString(string k, string d = "") => _values.TryGetValue(k, out var v) && v is string s ? s : d;
        public static void SetInt(string k, int v) => _values[k] = v;
        public static void SetFloat(string k, float v) => _values[k] = v;
        public static void SetString(string k, string v) => _values[k] = v;
        public static void DeleteKey(string k) => _values.Remove(k);
        public static void DeleteAll() => _values.Clear();
        public static void Save() { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        /// <summary>
        /// The text is encoded again as UTF-8, so for a binary file this differs from the file's
        /// bytes, which Unity's TextAsset.bytes returns.
        /// </summary>
        public byte[] bytes => Encoding.UTF8.GetBytes(text);
    }

    /// <summary>Loads from the Resources folder beside the program; null when missing.</summary>
    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> _cache = new Dictionary<(Type, string), Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (_cache.TryGetValue((type, path), out var cached)) return cached;
            string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(Root, path)))
                ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Root, path)), Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            if (file == null) return null;
            Object result = null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(AudioClip)) result = AudioClip.FromWav(name, File.ReadAllBytes(file));
            else if (type == typeof(Sprite) || type == typeof(Texture2D) || type == typeof(Texture))
            {
                var tex = Texture2D.FromPng(name, File.ReadAllBytes(file));
                result = type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : (Object)tex;
                result.name = name;
            }
            else if (type == typeof(TextAsset) || type == typeof(Object)) result = new TextAsset { name = name, text = File.ReadAllText(file) };
            // A type that none of these branches handles, such as a prefab GameObject, gives null
            // here, where Unity would load the asset.
            return _cache[(type, path)] = result;
        }
    }

    /// <summary>Handed on to System.Text.Json, public fields included.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json also writes public properties and skips private fields marked
        /// SerializeField, both unlike Unity's JsonUtility.
        /// </summary>
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);
        public static string ToJson(object obj, bool pretty = false) =>
            JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions(_options) { WriteIndented = pretty });
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public bool IsValid() => !string.IsNullOrEmpty(name);
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() => new Scene { name = Runtime.ActiveScene };
        /// <summary>Happens at the end of the current frame, as in Unity.</summary>
        public static void LoadScene(string name)
        {
            if (!Runtime.Scenes.ContainsKey(name)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
            Runtime.PendingScene = name;
        }
        internal static void RaiseLoaded(string name) => sceneLoaded?.Invoke(new Scene { name = name }, LoadSceneMode.Single);
    }
}
