// Stand-in for the Unity engine (Unity is not on these machines). Host: the entry points Unity has
// no name for, used by the example program (and the tests) to do the host's part: register scene
// builders, load the first scene, step frames, set input, deliver a UI click, set the data folder.
// AndroidJavaClass/AndroidJavaObject: stand-in of the Android activity that shows ads; it prints
// each call and does nothing else (no ad is shown, no reward is granted).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Where persistentDataPath and dataPath point.</summary>
        public static string DataPath = Path.Combine(Path.GetTempPath(), "unity-standin-data");
        public static SystemLanguage Language = SystemLanguage.Chinese;
        public static bool QuitRequested;
        /// <summary>Every line the game logs (Debug.Log, scene loads, ad calls), also printed unless Quiet.</summary>
        public static readonly List<string> Lines = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();
        public static bool Quiet;

        internal static void Log(string line)
        {
            Lines.Add(line);
            if (!Quiet) Console.WriteLine(line);
        }
        internal static void Exception(Exception e)
        {
            Errors.Add(e);
            Log("Exception: " + e);
        }

        public static void RegisterScene(string name, Action build) => Runtime.Scenes[name] = build;

        /// <summary>Loads a scene at once (the first scene); later loads come from the game.</summary>
        public static void LoadScene(string name) => Runtime.LoadScene(name);

        /// <summary>Marks an object made by a builder as a prefab: kept outside the scene, only instantiated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in go.transform.SelfAndDescendants()) t.gameObject.isAsset = true;
            return go;
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) { Runtime.Frame(); Input.EndFrame(); }
        }
        /// <summary>Runs frames for that many seconds of frame time (1/30 s a frame).</summary>
        public static void Wait(float seconds) => Step(Math.Max(1, (int)Math.Round(seconds / Time.FrameStep)));

        static Vector3 ToScreen(Vector2 world) => Camera.main != null ? Camera.main.WorldToScreenPoint(world) : (Vector3)world;

        /// <summary>Presses the pointer at a world point (the first touch mirrors it) and runs a frame.</summary>
        public static void Down(float x, float y) { Input.Pointer = ToScreen(new Vector2(x, y)); Input.Pressed = true; Step(); }
        /// <summary>Moves the pointer to a world point over that many seconds, a frame at a time.</summary>
        public static void Move(float x, float y, float seconds = 0)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / Time.FrameStep));
            Vector3 from = Input.Pointer, to = ToScreen(new Vector2(x, y));
            for (int i = 1; i <= frames; i++) { Input.Pointer = Vector3.Lerp(from, to, (float)i / frames); Step(); }
        }
        public static void Up() { Input.Pressed = false; Step(); }
        public static void Tap(float x, float y) { Down(x, y); Up(); }
        public static void Key(KeyCode key) { Input.KeysQueued.Add(key); Step(); }

        /// <summary>A UI click on the active object of that name; false when there is none.</summary>
        public static bool Click(string name)
        {
            Runtime.StartPending();
            var go = GameObject.Find(name);
            if (go == null) return false;
            var data = new PointerEventData(EventSystem.current) { position = Input.mousePosition };
            foreach (var h in go.GetComponents<IPointerClickHandler>())
                if (!(h is Behaviour b) || b.enabled) h.OnPointerClick(data);
            Step();
            return true;
        }

        /// <summary>A message from the Android side, as UnitySendMessage does.</summary>
        public static bool Send(string objectName, string method, object arg = null)
        {
            Runtime.StartPending();
            var go = GameObject.Find(objectName);
            if (go == null) return false;
            go.SendMessage(method, arg);
            Step();
            return true;
        }

        /// <summary>Forgets every object, scene, input, time, preference and log (between tests).</summary>
        public static void Reset()
        {
            Runtime.Reset(); Time.Reset(); Input.Reset(); Physics2D.Reset(); PlayerPrefs.DeleteAll();
            Lines.Clear(); Errors.Clear(); QuitRequested = false;
            Language = SystemLanguage.Chinese;
            Screen.orientation = ScreenOrientation.Portrait;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public void Call(string method, params object[] args) =>
            Host.Log("[android] " + method + (args.Length > 0 ? "(" + string.Join(", ", args) + ")" : ""));
        public T Call<T>(string method, params object[] args) { Call(method, args); return default; }
        public T GetStatic<T>(string field) =>
            typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + field) : default;
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
