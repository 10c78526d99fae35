// Stand-in for Unity's runtime services: Application, PlayerPrefs, Debug, Time, Screen, Input
// and WWW (file: addresses only, as these machines have no network).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static string persistentDataPath { get; internal set; } = ".";
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string loadedLevelName { get; internal set; } = "";
        public static RuntimePlatform platform
        {
            // Only the three desktop players can come out of this stub, never IPhonePlayer or
            // Android, while Unity on a phone reports the phone.
            get { return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
        }
        /// <summary>Builds the named scene at the end of this frame.</summary>
        public static void LoadLevel(string name) { Host.RequestLoad(name); }
        /// <summary>No browser here: the address is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    /// <summary>Kept in a file under persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            ints.Clear();
            if (!System.IO.File.Exists(File)) return;
            foreach (string line in System.IO.File.ReadAllLines(File))
            {
                int eq = line.LastIndexOf('=');
                if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int v)) ints[line.Substring(0, eq)] = v;
            }
        }
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void Save() { System.IO.File.WriteAllLines(File, ints.Select(p => p.Key + "=" + p.Value)); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed step of one sixtieth of a second times timeScale, so 60 frames at timeScale 1
        /// make one second and timeScale 0 gives 0; Unity measures the real time each frame took.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60f; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1000;
        public static int height { get; private set; } = 600;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class Input
    {
        static bool tapped;
        internal static Vector2 tapPoint;   // pixels from the top-left, as IMGUI counts them
        public static Vector3 mousePosition { get; private set; }
        public static string inputString { get; internal set; } = "";
        internal static void Tap(float x, float y)
        {
            tapped = true;
            tapPoint = new Vector2(x, y);
            mousePosition = new Vector3(x, Screen.height - y, 0);
        }
        internal static bool Tapped { get { return tapped; } }
        internal static void Clear() { tapped = false; inputString = ""; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && tapped; }
    }

    public class WWW
    {
        public readonly string url;
        public string error { get; private set; }
        public byte[] bytes { get; private set; }
        /// <summary>
        /// The file is read inside the constructor, so this is always true at once; Unity's WWW
        /// loads in the background and also fetches http addresses.
        /// </summary>
        public bool isDone { get { return true; } }
        public WWW(string url)
        {
            this.url = url;
            try
            {
                if (url == null || !url.StartsWith("file://")) throw new IOException("Cannot resolve destination host");
                bytes = File.ReadAllBytes(new Uri(url).LocalPath);
            }
            catch (Exception e) { error = e.Message; }
        }
        public Texture2D texture
        {
            get
            {
                Texture2D t = new Texture2D(2, 2);
                t.name = url == null ? "" : Path.GetFileName(new Uri(url).LocalPath);
                if (bytes != null) t.LoadImage(bytes);
                return t;
            }
        }
    }
}
