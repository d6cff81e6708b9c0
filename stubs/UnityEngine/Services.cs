// Stand-in for Unity's UnityEngine services (the engine is not rebuilt): Time, Debug, Application, Random, PlayerPrefs, Input, Resources, Gizmos, SceneManager.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
        public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
        public static float timeScale { get; set; } = 1f;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public delegate void LogCallback(string condition, string stackTrace, LogType type);

    public static class Application
    {
        /// <summary>
        /// Fixed at true in this stub, whereas Unity reports false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static event LogCallback logMessageReceived;

        internal static void Raise(string message, LogType type)
        {
            // Passes an empty stack trace, whereas Unity hands listeners the stack trace of the
            // logged message.
            logMessageReceived?.Invoke(message, string.Empty, type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }

        public static void LogError(object message) { Write(LogType.Error, message); }

        /// <summary>
        /// The context object is ignored here, whereas Unity uses it to link the message to that
        /// object in the editor.
        /// </summary>
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }

        internal static void Write(LogType type, object message)
        {
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(message);
            Application.Raise(message?.ToString(), type);
        }
    }

    public static class Random
    {
        /// <summary>
        /// A fixed seed of 0 yields the same sequence on every run, unlike Unity, whose generator
        /// is seeded differently at startup.
        /// </summary>
        static readonly System.Random generator = new System.Random(0);

        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and are lost when the process ends, unlike Unity, which saves
        /// them to disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

        public static void SetInt(string key, int value) { values[key] = value; }

        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

        public static void SetFloat(string key, float value) { values[key] = value; }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static void DeleteAll() { values.Clear(); }
    }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<int> buttonsDown = new HashSet<int>();

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }
    }

    public class TextAsset : Object
    {
        internal TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset))
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string folder = Path.GetDirectoryName(file);
            string[] found = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(file) + ".*") : new string[0];
            if (found.Length == 0)
            {
                return null;
            }
            asset = found[0].EndsWith(".prefab") ? new GameObject(Path.GetFileName(path), true) : new TextAsset(File.ReadAllText(found[0]));
            asset.name = Path.GetFileName(path);
            return loaded[path] = asset;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// Draws nothing in this stub, whereas Unity renders a sphere in the Scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = string.Empty };

        public static Scene GetActiveScene() { return active; }

        /// <summary>
        /// Destroys the root objects at once, whereas Unity completes a LoadScene call in the next
        /// frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject g in Engine.objects.ToArray())
            {
                if (g.transform.parent == null && !g.kept)
                {
                    Engine.DestroyNow(g);
                }
            }
            active = new Scene { name = sceneName };
        }
    }
}
