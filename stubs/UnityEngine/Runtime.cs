// Stand-in for Unity's small runtime classes: Time, Debug, Application, Screen, SystemInfo, Input,
// PlayerPrefs (kept in PlayerPrefs.json in the working directory), assets, AudioSource and the
// Inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public interface ILogger
    {
        bool logEnabled { get; set; }
    }

    public static class Debug
    {
        class Logger : ILogger
        {
            public bool logEnabled { get; set; } = true;
        }

        public static ILogger unityLogger { get; } = new Logger();

        static void Write(string level, object message)
        {
            if (unityLogger.logEnabled) Console.Out.WriteLine(level + (message ?? "Null"));
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception e) => Write("Exception: ", e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
    }

    public static class Application
    {
        internal static bool quitting;
        /// <summary>
        /// Only prints the address; Unity opens it in the browser or the matching app.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL " + url);
        /// <summary>
        /// Only sets a flag; Unity's player shuts down.
        /// </summary>
        public static void Quit() => quitting = true;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size whatever the display; Unity reports the real screen or window size in
        /// pixels.
        /// </summary>
        public static int width => 750;
        public static int height => 1334;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => "stand-in-device-" + Environment.MachineName;
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
    }

    /// <summary>Saved in PlayerPrefs.json in the working directory, written at each change.</summary>
    public static class PlayerPrefs
    {
        const string FILE = "PlayerPrefs.json";
        static JObject data;

        static JObject Data
        {
            get
            {
                if (data == null) data = File.Exists(FILE) ? JObject.Parse(File.ReadAllText(FILE)) : new JObject();
                return data;
            }
        }

        /// <summary>
        /// Rewrites the whole file after each Set or Delete; Unity keeps changes in memory until
        /// PlayerPrefs.Save or quitting.
        /// </summary>
        static void Save() => File.WriteAllText(FILE, Data.ToString(Formatting.Indented));

        static void Set(string key, JToken value)
        {
            Data[key] = value;
            Save();
        }

        static JToken Find(string key, JTokenType type)
        {
            JToken token = Data[key];
            return token != null && token.Type == type ? token : null;
        }

        public static int GetInt(string key, int defaultValue = 0) => Find(key, JTokenType.Integer)?.Value<int>() ?? defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Find(key, JTokenType.Float)?.Value<float>() ?? defaultValue;
        public static string GetString(string key, string defaultValue = "") => Find(key, JTokenType.String)?.Value<string>() ?? defaultValue;
        public static void SetInt(string key, int value) => Set(key, new JValue(value));
        public static void SetFloat(string key, float value) => Set(key, new JValue((double)value));
        public static void SetString(string key, string value) => Set(key, new JValue(value));
        public static bool HasKey(string key) => Data[key] != null;

        public static void DeleteKey(string key)
        {
            Data.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Data.RemoveAll();
            Save();
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Sprite : Object
    {
        public Rect rect { get; internal set; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class Camera : Behaviour { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// No sound plays, and isPlaying stays true until Pause; Unity sets it false once a clip
        /// that does not loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}
