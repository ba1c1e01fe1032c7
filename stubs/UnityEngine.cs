// Stand-in for the Unity engine (namespace UnityEngine): only the members this project calls.
// Objects, components and their lifecycle as Unity runs them; PlayerPrefs in memory; no rendering.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; }
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this, name = name };
            components.Add(transform);
        }

        public T AddComponent<T>() where T : Component, new() { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (activeInHierarchy) c.Activate(true);
            return c;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Propagate(value);
        }

        void Propagate(bool active)
        {
            foreach (var c in components.ToList()) c.Activate(active);
            foreach (var child in transform.children.ToList())
                if (child.gameObject.activeSelf) child.gameObject.Propagate(active);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (var child in transform.children) found.AddRange(child.gameObject.GetComponentsInChildren<T>(includeInactive));
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                var m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A message that no component handles is dropped silently here, whereas Unity, by
                // default, logs an error for a message without a receiver.
                if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
        public void SendMessageUpwards(string methodName, object value = null) { gameObject.SendMessageUpwards(methodName, value); }
        internal virtual void Activate(bool active) { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (gameObject.activeInHierarchy) Call(value ? "OnEnable" : "OnDisable");
            }
        }
        internal void Call(string method)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Behaviour
    {
        bool awake;
        /// <summary>Set once Start has run; the host runs Start before the first Update.</summary>
        public bool started;
        internal override void Activate(bool active)
        {
            if (active && !awake) { awake = true; Call("Awake"); }
            if (enabled) Call(active ? "OnEnable" : "OnDisable");
        }
        /// <summary>One frame of this behaviour, as the engine's loop runs it.</summary>
        public void RunFrame()
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            if (!started) { started = true; Call("Start"); }
            Call("Update");
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 position;
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only the position is subtracted here, so rotation and scale are ignored, unlike Unity's
        /// InverseTransformPoint.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) { return point - position; }
    }

    public class MeshFilter : Component { }
    public class Texture : Object { }
    public class TextAsset : Object { public string text; }
    public class HideInInspector : Attribute { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", r, g, b, a); }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return Math.Min(Math.Max(value, min), max); }
        public static int Clamp(int value, int min, int max) { return Math.Min(Math.Max(value, min), max); }
        public static int FloorToInt(float f) { return (int)Math.Floor(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
        /// <summary>
        /// The tolerance here is a fixed absolute 1e-6, whereas Unity scales its tolerance with the
        /// size of the values.
        /// </summary>
        public static bool Approximately(float a, float b) { return Math.Abs(a - b) < 1e-6f; }
    }

    /// <summary>Saved settings: one in-memory dictionary of strings, numbers in invariant culture.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Nothing is written here, so saved values last only while the process runs, unlike Unity,
        /// which stores them on disk.
        /// </summary>
        public static void Save() { }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static string GetString(string key, string defaultValue = "") { string v; return values.TryGetValue(key, out v) ? v : defaultValue; }
        /// <summary>
        /// Numbers are parsed from stored text here, so a key saved with SetString reads back as a
        /// number. In Unity each key keeps its type, and GetInt or GetFloat on a string key gives
        /// the default.
        /// </summary>
        public static int GetInt(string key, int defaultValue = 0) { int v; return int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { float v; return float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static float dpi = 96;
        public static bool fullScreen;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    /// <summary>
    /// No cache is cleared here, and the result is always true.
    /// </summary>
    public static class Caching { public static bool CleanCache() { return true; } }
    public static class Random { public static int seed; }

    public static class Time
    {
        public static float time, timeScale = 1, timeSinceLevelLoad;
    }

    public static class Input
    {
        /// <summary>The button released in the current frame, set by the host for that frame.</summary>
        public static string releasedButton;
        public static bool GetButtonUp(string buttonName) { return buttonName == releasedButton; }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }
    public enum SystemLanguage { English, Italian, French, German, Spanish, Chinese, ChineseSimplified, Russian, Unknown }

    public static class Application
    {
        /// <summary>The OS language, from the UI culture's English name.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                // A language that is missing from this enum, such as Japanese, gives Unknown here,
                // where Unity would name it.
                return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
            }
        }
        /// <summary>
        /// The platform is always LinuxPlayer here, whatever the device is.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string loadedLevelName = string.Empty;
        /// <summary>The scene asked for by LoadLevel; the host loads it at the end of the frame.</summary>
        public static string levelToLoad;
        public static void LoadLevel(string name) { levelToLoad = name; }
        public static void OpenURL(string url) { Console.WriteLine("OPEN URL " + url); }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/NAME.txt beside the program.</summary>
        public static T Load<T>(string path) where T : TextAsset, new()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new T { name = path, text = File.ReadAllText(file) } : null;
        }
        public static void UnloadUnusedAssets() { }
    }

    /// <summary>Stand-in for the platform's sign-in service: the player is never signed in.</summary>
    public static class Social
    {
        public class LocalUser
        {
            public bool authenticated { get { return false; } }
            public void Authenticate(Action<bool> callback)
            {
                Console.WriteLine("SIGN-IN refused");
                if (callback != null) callback(false);
            }
        }
        public static readonly LocalUser localUser = new LocalUser();
        /// <summary>
        /// The callback is never invoked here, unlike Unity, which reports the result through it.
        /// </summary>
        public static void ReportProgress(string id, double progress, Action<bool> callback) { Console.WriteLine("ACHIEVEMENT {0} {1}", id, progress); }
        public static void ShowAchievementsUI() { Console.WriteLine("SHOW ACHIEVEMENTS"); }
        public static void ShowLeaderboardUI() { Console.WriteLine("SHOW LEADERBOARDS"); }
    }
}
