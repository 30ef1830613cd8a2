// Stand-in for the Unity engine (UnityEngine): time, logging, application, saved prefs, input and screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static float _time, _deltaTime, _unscaledTime, _fixedTime;
        internal static bool inFixedStep;
        static float _timeScale = 1f;

        public static float time { get { return inFixedStep ? _fixedTime : _time; } }
        public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : _deltaTime; } }
        public static float realtimeSinceStartup { get { return _unscaledTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get { return _timeScale; } set { _timeScale = Mathf.Max(0f, value); } }

        internal static void Reset()
        {
            _time = _deltaTime = _unscaledTime = _fixedTime = 0f;
            _timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            inFixedStep = false;
        }
    }

    public enum LogType { Error, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogErrorFormat(Object context, string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }
        public static void LogException(Exception exception) { LogException(exception, null); }
        public static void LogException(Exception exception, Object context)
        {
            Write(LogType.Exception, string.Format("{0}: {1}", exception.GetType().Name, exception.Message), exception.StackTrace);
        }
        /// <summary>Pauses the editor in Unity; there is no editor here, so it is only logged.</summary>
        public static void Break() { Write(LogType.Log, "Debug.Break"); }
        /// <summary>
        /// Draws nothing; in Unity the line shows in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

        static void Write(LogType type, object message, string stackTrace = "")
        {
            string text = message == null ? "Null" : message.ToString();
            Application.Log(text, stackTrace ?? "", type);
        }
    }

    public static class Application
    {
        public static bool isWebPlayer { get; internal set; }
        public static string srcValue { get; internal set; } = "";
        public static string absoluteURL { get; internal set; } = "";

        /// <summary>Records and logs the address; nothing is opened.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        internal static void Log(string text, string stackTrace, LogType type)
        {
            Host.log?.WriteLine(type == LogType.Log ? text : type == LogType.Exception ? text + Environment.NewLine + stackTrace : type + ": " + text);
        }

        internal static void Reset()
        {
            isWebPlayer = false;
            srcValue = absoluteURL = "";
        }
    }

    /// <summary>Saved preferences, kept in a file when the host names one (the example does; tests never).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        internal static string file;

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); Save(); }

        public static void Save()
        {
            if (file == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, values.Select(p => string.Join("\t", Uri.EscapeDataString(p.Key),
                p.Value is int ? "i" : p.Value is float ? "f" : "s",
                Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture)))));
        }

        /// <summary>
        /// Every set writes the whole file at once, as DeleteAll does; Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }

        internal static void Load(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] part = line.Split('\t');
                if (part.Length != 3) continue;
                string text = Uri.UnescapeDataString(part[2]);
                values[Uri.UnescapeDataString(part[0])] = part[1] == "i" ? int.Parse(text, CultureInfo.InvariantCulture)
                    : part[1] == "f" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
            }
        }
    }

    public enum KeyCode { None, Escape, Space, Return, Pause, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) { return held.Contains(key) || down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        internal static void Reset() { held.Clear(); down.Clear(); axes.Clear(); }
    }

    /// <summary>
    /// Has no Locked mode, unlike Unity's enum, which has one.
    /// </summary>
    public enum CursorLockMode { None, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 unless the host changes it; Unity reports the real window size.
        /// </summary>
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
    }
}
