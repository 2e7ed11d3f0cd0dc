// Stand-in for the rest of the UnityEngine surface that the scripts use: time, input, the application,
// the device, PlayerPrefs kept in a file, logging, rendering, audio and the camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message)
        {
            Host.Errors.Add(message.ToString());
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception) { LogError(exception); }
    }

    public static class Time
    {
        static float scale = 1;

        public static float time { get; private set; }
        public static float deltaTime { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Advance(float frame)
        {
            deltaTime = frame * scale;
            time += deltaTime;
        }

        internal static void Reset() { scale = 1; time = 0; deltaTime = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static Touch[] frameTouches = new Touch[0];
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static Touch[] touches { get { return frameTouches; } }
        public static int touchCount { get { return frameTouches.Length; } }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void Press(KeyCode key) { pressed.Add(key); }

        internal static void NextFrame(Touch[] touchesNow)
        {
            frameTouches = touchesNow;
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset() { frameTouches = new Touch[0]; pressed.Clear(); down.Clear(); }
    }

    public enum SystemLanguage { Belarusian, English, Russian, Ukrainian, Unknown }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        // The folder of PlayerPrefs and other kept files: TRINGLE_PREFS, else ~/.config/Tringle.
        public static string persistentDataPath { get; internal set; } = Environment.GetEnvironmentVariable("TRINGLE_PREFS")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Tringle");

        // From the LANG environment variable, as a phone's system language: ru_RU.UTF-8 is Russian.
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                if (lang.StartsWith("en")) return SystemLanguage.English;
                if (lang.StartsWith("ru")) return SystemLanguage.Russian;
                if (lang.StartsWith("uk")) return SystemLanguage.Ukrainian;
                if (lang.StartsWith("be")) return SystemLanguage.Belarusian;
                return SystemLanguage.Unknown;
            }
        }

        /// <summary>
        /// Only logs the address in this stub; Unity opens it in the browser or app that handles
        /// it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Host.Quit();
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always 3072 in this stub, where Unity reports the device's memory in megabytes.
        /// </summary>
        public static int systemMemorySize { get { return 3072; } }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// Does nothing in this stub; Unity lowers the quality level by one.
        /// </summary>
        public static void DecreaseLevel() { }
    }

    // A phone held upright; the host may set a taller one.
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 in this stub, where Unity gives the current screen width in pixels.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get; set; } = 1920;
    }

    // Kept in prefs.txt in Application.persistentDataPath, one "type key value" line each.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath)) {
                string[] parts = line.Split('\t');
                if (parts[0] == "int") values[parts[1]] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else if (parts[0] == "float") values[parts[1]] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                else values[parts[1]] = parts[2].Replace("\\n", "\n").Replace("\\t", "\t");
            }
        }

        /// <summary>
        /// Rewrites the whole file on every set in this stub, where Unity keeps changes in memory
        /// until PlayerPrefs.Save or quitting.
        /// </summary>
        static void Set(string key, object value)
        {
            if (values == null) Load();
            values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(v => string.Join("\t",
                v.Value is int ? "int" : v.Value is float ? "float" : "string", v.Key,
                v.Value is string ? ((string)v.Value).Replace("\n", "\\n").Replace("\t", "\\t")
                    : Convert.ToString(v.Value, CultureInfo.InvariantCulture))));
        }

        static T Get<T>(string key, T defaultValue)
        {
            if (values == null) Load();
            object value;
            return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
    }

    public class Texture2D : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }

        public Color GetColor(string propertyName)
        {
            Color value;
            return colors.TryGetValue(propertyName, out value) ? value : Color.white;
        }

        public override string ToString() { return name; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; }
    }

    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
    }

    // No sound is played here.
    public class AudioSource : Behaviour
    {
        public void Play() { }
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off, On }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Always stores the value and returns true in this stub; Unity returns false for a name
        /// that is not an exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }

        public bool GetFloat(string name, out float value) { return parameters.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        /// <summary>
        /// Always null in this stub, unlike Unity, which gives the selected UI object.
        /// </summary>
        public GameObject currentSelectedGameObject { get { return null; } }

        // The host's touches are swipes on the play field, never on a UI element.
        public bool IsPointerOverGameObject(int pointerId) { return false; }

        void OnEnable() { current = this; }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Only logs the event and returns nothing in this stub; Unity sends it to its analytics
        /// service and returns an AnalyticsResult.
        /// </summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("Analytics.CustomEvent " + customEventName + " "
                + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
        }
    }
}
