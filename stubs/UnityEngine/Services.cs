// Stand-in for the Unity engine: Time, Input, Debug, Application, PlayerPrefs (kept in the file that
// the environment variable UNITY_PLAYERPREFS names), Resources (ScriptableObject assets read from
// Resources/<name>.json beside the program), QualitySettings, Screen and scene loading.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Time
    {
        internal static float now, frameDelta;
        static float scale = 1;

        public static float time { get { return now; } }
        /// <summary>
        /// fixedDeltaTime is fixed at 0.02 with no setter, unlike Unity, where it can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        /// <summary>0.02 x timeScale a frame; the fixed step inside FixedUpdate.</summary>
        public static float deltaTime { get { return Engine.inFixedStep ? fixedDeltaTime : frameDelta; } }
        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        internal static void Reset()
        {
            now = frameDelta = 0;
            scale = 1;
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        internal static Vector3 mousePos;
        internal static bool mouseDown;
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get { return mousePos; } }
        /// <summary>
        /// Only button 0 is tracked, so any other button gives false in this stub, unlike Unity,
        /// which also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseDown; }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void Reset()
        {
            mousePos = Vector3.zero;
            mouseDown = false;
            keysUp.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 here, while Unity reports the real window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
        }

        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static void Write(string line)
        {
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    public static class Application
    {
        public static string identifier { get { return "com.example.game"; } }

        /// <summary>Ends the player.</summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            // Only logs the URL, unlike Unity, which opens it.
            Debug.Log("OpenURL " + url);
        }

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.LoadAsync(name);
        }
    }

    /// <summary>A scene load whose progress rises by a quarter a frame; the scene switches the frame after
    /// it reaches 1.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal Action onDone;
        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal void Advance()
        {
            if (progress >= 1)
            {
                isDone = true;
                Engine.loading.Remove(this);
                onDone();
            }
            else
                progress = Math.Min(1f, progress + 0.25f);
        }

        internal static AsyncOperation Done()
        {
            return new AsyncOperation { progress = 1, isDone = true };
        }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values;
        static string loadedFrom;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "player.prefs.json"; }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom) && new FileInfo(loadedFrom).Length > 0
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        // Each value is kept with its kind: "i:", "f:" or "s:".
        static string Get(string key, string kind)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.StartsWith(kind) ? v.Substring(2) : null;
        }

        /// <summary>
        /// Every set writes the whole file at once, unlike Unity, which writes PlayerPrefs to disk
        /// only on Save or when the application quits.
        /// </summary>
        static void Set(string key, string kind, string value)
        {
            Values[key] = kind + value;
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "i:");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            string v = Get(key, "f:");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "s:") ?? defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, "i:", value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "f:", value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s:", value); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            string json = JsonSerializer.Serialize(Values);
            File.WriteAllText(loadedFrom, json);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>Reads Resources/name.json into a new asset, calls its OnEnable, and gives the same
        /// instance on every later call.</summary>
        public static T Load<T>(string path) where T : Object
        {
            Object asset;
            if (!cache.TryGetValue(path, out asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                if (!File.Exists(file))
                    return null;
                ScriptableObject so = Serializer.CreateAsset(typeof(T));
                so.name = path;
                using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file)))
                    Serializer.FromJson(so, json.RootElement);
                cache[path] = asset = so;
                Engine.Send(so, "OnEnable");
            }
            return asset as T;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Frees nothing and returns an operation that is already done, unlike Unity, which
            // unloads assets that are no longer referenced.
            return AsyncOperation.Done();
        }
    }

    public static class QualitySettings
    {
        internal const int DefaultLevel = 3;
        internal static int level = DefaultLevel;

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            // applyExpensiveChanges is ignored here, while Unity uses it to decide whether costly
            // changes such as anti-aliasing are applied. The index is clamped to 0..5.
            level = Math.Max(0, Math.Min(5, index));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly int handle;
        public string name { get; private set; }
        public int buildIndex { get; private set; }

        internal Scene(int handle, string name, int buildIndex) : this()
        {
            this.handle = handle;
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    public static class SceneManager
    {
        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.RequestLoad(sceneName, mode);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            Engine.RequestLoad(sceneBuildIndex, mode);
        }

        public static Scene GetActiveScene()
        {
            return Engine.activeScene;
        }
    }
}
