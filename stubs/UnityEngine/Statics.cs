// Stand-in for the Unity engine's static services (not rebuilt here): Time, Debug, Input,
// Application, Screen, Random, PlayerPrefs (kept in a JSON file), Resources and GUI.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Input
    {
        internal static readonly HashSet<int> buttonsDown = new HashSet<int>();

        /// <summary>Set by the host or a test; the engine reads the device here.</summary>
        public static Vector3 mousePosition { get; set; }

        public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);

        /// <summary>Presses a mouse button for the next frame (the host's or a test's tap).</summary>
        public static void PressMouseButton(int button) => buttonsDown.Add(button);
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The version of the game assembly that asks.</summary>
        public static string version
        {
            // Unity gives the version set in the player settings. This stub gives the calling game
            // assembly's version to three parts, and NoInlining keeps that caller from being the
            // stub itself.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString(3);
        }

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Only prints the address, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here, unlike Unity, which reports the real screen size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);

        public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next(int.MaxValue) / (double)(int.MaxValue - 1));
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string File => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string f && f != ""
            ? f : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs.json");

        static Dictionary<string, int> Values => values ??= System.IO.File.Exists(File)
            ? JsonSerializer.Deserialize<Dictionary<string, int>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void Save()
        {
            if (values != null) System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        internal static void Clear() => values = new Dictionary<string, int>();
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Func<GameObject>> builders = new Dictionary<string, Func<GameObject>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Registers the prefab that Load(path) gives. What <paramref name="build"/> makes is an
        /// asset: it gets no messages and is not part of the world; Instantiate brings a copy to life.</summary>
        public static void Register(string path, Func<GameObject> build) => builders[path] = build;

        public static Object Load(string path)
        {
            if (!prefabs.TryGetValue(path, out var prefab) && builders.TryGetValue(path, out var build))
            {
                Engine.buildingAsset = true;
                try { prefabs[path] = prefab = build(); }
                finally { Engine.buildingAsset = false; }
            }
            return prefab;
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            var found = Engine.AllObjects().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }
    }

    public static class GUI
    {
        /// <summary>
        /// Only records the text, unlike Unity, which draws the label.
        /// </summary>
        public static void Label(Rect position, string text) => Engine.guiLabels.Add(text);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest { }
}
