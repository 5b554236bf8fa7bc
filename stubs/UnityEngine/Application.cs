// Stand-in for the Unity engine: the application, screen, clock, input, log, PlayerPrefs, Resources and WWW.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public static class Application
    {
        static string m_DataPath;
        static string m_PersistentDataPath;

        // The host sets these; the defaults are the editor's.
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

        public static string dataPath
        {
            get { return m_DataPath ?? Path.Combine(Environment.CurrentDirectory, "Assets").Replace('\\', '/'); }
            set { m_DataPath = value; }
        }

        public static string persistentDataPath
        {
            get { return m_PersistentDataPath ?? Path.Combine(Path.GetTempPath(), "UnityEngine", "persistent").Replace('\\', '/'); }
            set { m_PersistentDataPath = value; }
        }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        public static int targetFrameRate { get; set; } = -1;

        // What the game asked the engine to open, and whether it asked to quit, for the host to read.
        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool QuitRequested { get; set; }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
        }

        public static void Quit()
        {
            QuitRequested = true;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed sizes the host may change. In Unity, width and height are read-only and
        /// report the actual window.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static int sleepTimeout { get; set; }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1;

        /// <summary>
        /// The clock moves only when the host calls this, whereas Unity advances it each frame. As
        /// in Unity, deltaTime follows timeScale, while unscaledDeltaTime and realtimeSinceStartup
        /// do not.
        /// </summary>
        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
            realtimeSinceStartup += seconds;
        }

        internal static void ResetClock()
        {
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode
    {
        None = 0,
        Return = 13,
        Space = 32
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.KeyDown(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// The context is dropped here; Unity uses it to highlight that object from the console.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("Warning: " + message);
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }
    }

    // Kept in a file under persistentDataPath, read again when that path changes.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                string file = FilePath;
                if (values == null || loadedFrom != file)
                {
                    values = File.Exists(file)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                        : new Dictionary<string, string>();
                    loadedFrom = file;
                }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            // Every set rewrites the file, whereas Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values.TryGetValue("s:" + key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set("s:" + key, value);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            return Values.TryGetValue("i:" + key, out v) ? int.Parse(v) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set("i:" + key, value.ToString());
        }
    }

    // Text assets from a Resources folder under dataPath, found by name without the extension.
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(TextAsset));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            // Only text assets exist here: asking for a type that a TextAsset can't be assigned to
            // gives null, where Unity would load that kind of asset.
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
                return null;
            string full = Path.Combine(Application.dataPath, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
                return null;
            foreach (string file in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                TextAsset asset = new TextAsset(File.ReadAllBytes(file));
                asset.name = Path.GetFileName(path);
                return asset;
            }
            return null;
        }
    }

    // Reads file:// addresses, plain paths and http:// addresses; a coroutine yielding it waits until isDone.
    public class WWW : IEnumerator
    {
        static readonly HttpClient client = new HttpClient();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;

        public WWW(string url)
        {
            this.url = url;
            if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                Task.Run(() => Download(url));
                return;
            }
            string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring(7) : url;
            try
            {
                m_Bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            m_Done = true;
        }

        async Task Download(string address)
        {
            try
            {
                using (HttpResponseMessage response = await client.GetAsync(address))
                {
                    if (response.IsSuccessStatusCode)
                        m_Bytes = await response.Content.ReadAsByteArrayAsync();
                    else
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                m_Error = e.Message;
            }
            m_Done = true;
        }

        public string url { get; private set; }
        public bool isDone { get { return m_Done; } }
        public string error { get { return m_Done ? m_Error : null; } }
        public byte[] bytes { get { return m_Done && m_Error == null ? m_Bytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }

        object IEnumerator.Current { get { return null; } }

        bool IEnumerator.MoveNext()
        {
            return !m_Done;
        }

        void IEnumerator.Reset()
        {
        }
    }

    public enum FullScreenMovieControlMode
    {
        CancelOnInput = 2
    }

    public enum FullScreenMovieScalingMode
    {
        AspectFill = 2
    }

    public static class Handheld
    {
        // Movies the game asked to play, for the host to read.
        public static readonly List<string> PlayedMovies = new List<string>();

        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
        {
            PlayedMovies.Add(path);
            return true;
        }
    }
}
