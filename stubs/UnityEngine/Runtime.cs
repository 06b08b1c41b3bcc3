// Stand-in for the Unity engine, only what the game's scripts use: time, saved settings, scene
// loads, the platform, the log and the Resources folder.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }

        public static float timeScale = 1f;
    }

    /// <summary>
    /// Kept in memory for the life of the process.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Set by the host when it builds a scene.
        /// </summary>
        public static int loadedLevel;

        public static string loadedLevelName;

        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>
        /// What the scripts asked the device for, for the host to read.
        /// </summary>
        public static string openedURL;

        public static bool quitAsked;

        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        public static void LoadLevel(int index)
        {
            Engine.LoadLevel(index);
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
        }

        public static void Quit()
        {
            quitAsked = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }
    }

    public class HideInInspector : System.Attribute
    {
    }

    public static class Resources
    {
        /// <summary>
        /// A Texture for Resources/path.png beside the program, else null.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            bool found = File.Exists(Path.Combine(System.AppContext.BaseDirectory, "Resources", path + ".png"));
            return found ? new Texture { name = path } as T : null;
        }
    }
}
