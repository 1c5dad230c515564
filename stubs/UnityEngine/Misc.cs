// Plain stand-in for part of the Unity engine: Time, Debug, Application, PlayerPrefs, Resources,
// TextAsset, the inspector attributes, SystemLanguage and AndroidJavaClass.
// Written for this project from Unity's documented behaviour; it is not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    // The host's loop sets these; see Host.Frame.
    public static class Time
    {
        internal static double timeValue;
        internal static float frameDelta;
        internal static bool inFixedStep;
        internal static long fixedSteps;

        public static float time => (float)timeValue;
        // Inside FixedUpdate it is fixedDeltaTime.
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; internal set; }
    }

    // Every log is a line on Host.Out.
    public static class Debug
    {
        public static void Log(object message) => Host.Out.WriteLine(message == null ? "Null" : message.ToString());
        public static void LogError(object message) => Log(message);
    }

    public enum SystemLanguage
    {
        English, Russian, Vietnamese
    }

    public static class Application
    {
        // The host sets it; English by default.
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static void OpenURL(string url) => Host.Out.WriteLine("OpenURL: " + url);

        public static void Quit()
        {
            Host.Out.WriteLine("Application.Quit");
            Host.QuitRequested = true;
        }
    }

    // Kept in memory; a value of another type than asked for gives the default.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text = "")
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        // Text assets are read from Resources/PATH.json (or PATH.txt) beside the program.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            file = File.Exists(file + ".json") ? file + ".json" : file + ".txt";
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) || !File.Exists(file))
                return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }

    // ---- attributes: only markers here ----

    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;

        public RequireComponent(Type requiredComponent, Type requiredComponent2 = null)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }
    }

    // There is no Android here: static calls are only written to Host.Out.
    public class AndroidJavaClass : IDisposable
    {
        readonly string className;

        public AndroidJavaClass(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
            => Host.Out.WriteLine("android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");

        public void Dispose()
        {
        }
    }
}
