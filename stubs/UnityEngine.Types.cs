// Stand-in for Unity's value types, Time, Input, Application, Debug, PlayerPrefs, Resources and
// the plain components the scripts touch (Camera, SpriteRenderer, TextMesh, ParticleSystem, ...).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Supplies the value types and static services the scripts call, with Engine as host. Time
    /// advances by a given step scaled by timeScale, and Input holds presses until they are
    /// cleared. PlayerPrefs and Resources read from files, while logging, OpenURL and Quit print
    /// through Engine.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0f)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 back { get { return new Vector3(0, 0, -1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 up { get { return new Vector2(0, 1); } }

        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }
        public static Color magenta { get { return new Color(1, 0, 1); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Min(float a, float b) { return a < b ? a : b; }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed)
        {
            _random = new System.Random(seed);
        }

        /// <summary>
        /// The maximum is exclusive for ints and inclusive for floats, as in Unity.
        /// </summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : _random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            return min + (float)_random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        private static float _timeScale = 1f;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale { get { return _timeScale; } set { _timeScale = value; } }

        internal static void Advance(float dt)
        {
            deltaTime = dt * _timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            time = 0;
            deltaTime = 0;
            _timeScale = 1f;
        }
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape
    }

    public static class Input
    {
        private static bool _mouseDown;
        private static readonly HashSet<KeyCode> _keys = new HashSet<KeyCode>();

        /// <summary>
        /// Host side: a press seen by the scripts during the next frame only.
        /// </summary>
        public static void PressMouseButton() { _mouseDown = true; }
        public static void PressKey(KeyCode key) { _keys.Add(key); }

        /// <summary>
        /// Only the left button (0) is ever reported here; Unity also reports the right (1) and
        /// middle (2) buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }
        public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }

        internal static void Clear()
        {
            _mouseDown = false;
            _keys.Clear();
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        OSXPlayer,
        IPhonePlayer,
        Android
    }

    public static class Application
    {
        private static string _persistentDataPath;

        /// <summary>
        /// Settable here, it defaults to a folder under the local application data folder and
        /// creates it on each read; in Unity this property is read-only.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                if (_persistentDataPath == null)
                {
                    _persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JumpGame");
                }
                Directory.CreateDirectory(_persistentDataPath);
                return _persistentDataPath;
            }
            set { _persistentDataPath = value; }
        }

        /// <summary>
        /// Settable here and Android by default, while Unity's platform is read-only and reports
        /// the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; }

        /// <summary>
        /// Only prints the address here; Unity opens it.
        /// </summary>
        public static void OpenURL(string url)
        {
            Engine.Print("[OpenURL] " + url);
        }

        /// <summary>
        /// OnApplicationQuit goes to every object, then the host ends.
        /// </summary>
        public static void Quit()
        {
            foreach (GameObject go in Engine.LiveObjects())
            {
                Engine.Call(go, "OnApplicationQuit", null);
            }
            Engine.Print("[Application.Quit]");
            Engine.QuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 720 by 1280 here, while Unity reports the real screen size.
        /// </summary>
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
        public static int sleepTimeout { get; set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Print(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogWarning(object message) { Engine.Print("Warning: " + message); }
        public static void LogError(object message) { Engine.Print("Error: " + message); }
    }

    /// <summary>
    /// Kept in a file under Application.persistentDataPath, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> _values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (_values == null)
                {
                    _values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return _values;
            }
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "\t" + p.Value));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Set(key, value); }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string value;
            return Values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void DeleteAll()
        {
            _values = new Dictionary<string, string>();
            File.Delete(FilePath);
        }

        internal static void Unload()
        {
            _values = null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; private set; }
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class RuntimeAnimatorController : Object { }

    public static class Resources
    {
        private static readonly string[] _textExtensions = { ".json", ".txt", ".bytes" };

        /// <summary>
        /// A text asset from the output's Resources folder, or a prefab the host registered.
        /// </summary>
        public static Object Load(string path)
        {
            foreach (string ext in _textExtensions)
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(file))
                {
                    return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            }
            return Engine.Prefab(path);
        }

        /// <summary>
        /// Art is not shipped: a sprite or animator controller is a blank placeholder named by its path.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Sprite) || type == typeof(RuntimeAnimatorController))
            {
                var art = (Object)Activator.CreateInstance(type);
                art.name = path;
                return art;
            }
            Object found = Load(path);
            return type.IsInstanceOfType(found) ? found : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }
    }

    public class WWW
    {
        /// <summary>
        /// Form encoding: a space becomes '+'.
        /// </summary>
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;

        public static Camera main
        {
            get { return Engine.LiveObjects().Where(go => go.CompareTag("MainCamera")).Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioListener : Behaviour { }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public float startLifetime = 1f;

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            private readonly ParticleSystem _system;

            internal MainModule(ParticleSystem system)
            {
                _system = system;
            }

            public float duration { get { return _system.duration; } }
            public float startLifetimeMultiplier { get { return _system.startLifetime; } }
        }
    }
}
