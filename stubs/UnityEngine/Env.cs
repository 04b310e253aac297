// Stand-in for the game engine's time, input, screen, application, saved data and scene loading.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)timeAsDouble; } }
        public static float timeSinceLevelLoad { get; internal set; }
        public static float realtimeSinceStartup { get; private set; }

        /// <summary>A frame is 1/60 s of real time.</summary>
        internal static void BeginFrame()
        {
            deltaTime = timeScale / 60f;
            timeAsDouble += deltaTime;
            timeSinceLevelLoad += deltaTime;
            // realtimeSinceStartup also moves in fixed 1/60 s steps and reads no clock, unlike
            // Unity, which reports real elapsed time.
            realtimeSinceStartup += 1f / 60f;
        }

        internal static void Reset()
        {
            timeAsDouble = 0; timeScale = 1f; deltaTime = 0f; timeSinceLevelLoad = 0f; realtimeSinceStartup = 0f;
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static bool held, wasHeld, down, up;
        internal static HashSet<KeyCode> pending = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled = true;

        /// <summary>
        /// Only button 0 is tracked, so any other button gives false, unlike Unity, which reports
        /// each mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        internal static void BeginFrame()
        {
            down = held && !wasHeld;
            up = !held && wasHeld;
            wasHeld = held;
            keys = pending;
            pending = new HashSet<KeyCode>();
        }

        internal static void EndFrame() { down = up = false; keys.Clear(); }

        internal static void Reset()
        {
            held = wasHeld = down = up = false;
            pending.Clear(); keys.Clear();
            mousePosition = Vector3.zero;
            Host.PointerOverUI = false;
        }
    }

    public enum ScreenOrientation { Unknown, Portrait, LandscapeLeft }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920, unlike Unity, which reports the current display or
        /// window.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout;
        public static ScreenOrientation orientation = ScreenOrientation.Portrait;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class QualitySettings { public static int antiAliasing; }

    public enum RuntimePlatform { WindowsEditor, OSXEditor, IPhonePlayer, Android }

    public enum SystemLanguage { English, French }

    public static class Application
    {
        internal static bool quit;
        /// <summary>
        /// Always Android here, unlike Unity, which reports the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static int targetFrameRate;
        public static string persistentDataPath { get; private set; }

        /// <summary>Sets a flag that the host reads.</summary>
        public static void Quit() { quit = true; }

        internal static void Reset(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            persistentDataPath = Path.GetFullPath(dataFolder);
            quit = false;
            systemLanguage = SystemLanguage.English;
        }
    }

    /// <summary>Ints kept in the file "prefs" in the data folder; Save writes it.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                {
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> p in Values) lines.Add(p.Key + "=" + p.Value);
            File.WriteAllLines(FilePath, lines);
        }

        internal static void Reset() { values = null; }
    }

    public struct LayerMask
    {
        public int value;
        static Dictionary<string, int> layers;

        /// <summary>The built-in layers, then each new name takes the next free layer from 8.</summary>
        public static int NameToLayer(string name)
        {
            if (layers == null) Reset();
            int layer;
            // An unknown name is given a new layer here, unlike Unity, which returns -1 for a name
            // with no layer.
            if (!layers.TryGetValue(name, out layer)) layers[name] = layer = 8 + layers.Count - 5;
            return layer;
        }

        internal static void Reset()
        {
            layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads at the start of the next frame.</summary>
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }
    }
}
