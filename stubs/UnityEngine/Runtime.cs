// Stand-in for Unity's runtime services that the scripts call: Time, PlayerPrefs (kept in memory),
// Input, Application, Screen, Debug (the console), and the inspector attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now, levelStart;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)now; } }
        public static float timeSinceLevelLoad { get { return (float)(now - levelStart); } }
        public static float timeScale = 1f;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        /// <summary>
        /// Save does nothing here; Unity writes the prefs to disk.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { values.Clear(); }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.down.Contains(key); }
    }

    public static class Application
    {
        /// <summary>The last address opened; the device's browser is not here.</summary>
        public static string openedURL { get; internal set; }
        public static bool quitRequested { get; internal set; }

        public static void OpenURL(string url) { openedURL = url; }
        /// <summary>
        /// Only records the request; Unity's Quit closes the running player.
        /// </summary>
        public static void Quit() { quitRequested = true; }
        public static int loadedLevel { get { return Host.scene; } }
        public static string loadedLevelName { get { return Host.scenes[Host.scene]; } }
        public static void LoadLevel(int index) { Host.Load(index); }
        public static void LoadLevel(string name) { Host.Load(Host.SceneIndex(name)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Host.LoadAsync(Host.SceneIndex(name)); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed portrait size here; Unity gives the actual screen's size in pixels.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        /// <summary>
        /// The tooltip text is dropped; Unity's attribute keeps it in its tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }
}
