// Stand-in for the Unity engine (UnityEngine.dll), not the engine itself: the log, the phone's
// Application, Screen and SystemInfo values, its vibration written to the log, and PlayerPrefs kept
// in a file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>
        /// This stub always reports true, unlike Unity, where the value depends on the build type.
        /// </summary>
        public static bool isDebugBuild => true;
        public static void Log(object message) => Write(LogType.Log, message);
        /// <summary>
        /// The context object is ignored in this stub, unlike Unity, which links the message to
        /// that object in the Console.
        /// </summary>
        public static void Log(object message, Object context) => Write(LogType.Log, message);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
        public static void LogWarning(object message) => Write(LogType.Warning, message);
        public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
        public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
        public static void LogError(object message) => Write(LogType.Error, message);
        public static void LogError(object message, Object context) => Write(LogType.Error, message);
        public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
        public static void LogException(Exception exception) => Write(LogType.Exception, exception);
        public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
        /// <summary>
        /// The DrawLine and DrawRay calls draw nothing in this stub, unlike Unity, which draws the
        /// line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        static void Write(LogType type, object message)
        {
            string text = message?.ToString() ?? "Null";
            if (type == LogType.Log) Console.Out.WriteLine(text);
            else Console.Error.WriteLine(type + ": " + text);
            // Handlers get an empty stack trace unless the message is an exception, unlike Unity,
            // which passes the call stack for ordinary log messages too.
            Application.Logged(text, message is Exception e ? e.StackTrace ?? "" : "", type);
        }
    }

    public enum RuntimePlatform { OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian,
        Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        static string persistentPath;
        internal static bool quitRequested;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static void Logged(string text, string stack, LogType type) => logMessageReceived?.Invoke(text, stack, type);

        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isMobilePlatform => true;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string productName => "Program";
        public static string companyName => "DefaultCompany";
        public static string identifier => "com.DefaultCompany.Program";
        public static string version => "1.0";
        public static string unityVersion => "2021.3.0f1";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        public static string dataPath => AppContext.BaseDirectory;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string temporaryCachePath => Path.GetTempPath();

        /// <summary>Where PlayerPrefs and saved files live: the PERSISTENT_DATA_PATH environment
        /// variable, else ~/.config/unity3d/DefaultCompany/Program. The host or a test may set it;
        /// PlayerPrefs is read again from the new folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistentPath == null)
                {
                    var env = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                    persistentDataPath = string.IsNullOrEmpty(env)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", companyName, productName)
                        : env;
                }
                return persistentPath;
            }
            set
            {
                Directory.CreateDirectory(value);
                persistentPath = value;
                PlayerPrefs.Reload();
            }
        }

        public static bool isQuitting => quitRequested;
        public static void Quit() { quitRequested = true; }
        /// <summary>
        /// The exit code is ignored in this stub, and the process does not end here; the call only
        /// sets the flag.
        /// </summary>
        public static void Quit(int exitCode) { quitRequested = true; }
        /// <summary>
        /// This stub only writes the URL to the log, unlike Unity, which opens it in the device's
        /// browser or handler.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    /// <summary>The phone's vibration motor can't be had: a vibration is written to the log.</summary>
    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("Handheld.Vibrate");
    }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public struct Resolution
    {
        public int width, height, refreshRate;
    }

    /// <summary>A phone held landscape: 2400 x 1080.</summary>
    public static class Screen
    {
        public static int width { get; private set; } = 2400;
        public static int height { get; private set; } = 1080;
        public static float dpi => 400f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; } = true;
        public static Rect safeArea => new Rect(0, 0, width, height);
        public static Resolution currentResolution => new Resolution { width = width, height = height, refreshRate = 60 };
        public static bool autorotateToPortrait { get; set; }
        public static bool autorotateToPortraitUpsideDown { get; set; }
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;

        public static void SetResolution(int w, int h, bool full)
        {
            width = w;
            height = h;
            fullScreen = full;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// This value is the same on every run and machine in this stub, unlike Unity, which
        /// returns an identifier for each device.
        /// </summary>
        public static string deviceUniqueIdentifier => "0123456789abcdef0123456789abcdef";
        public static string deviceModel => "Android Phone";
        public static string deviceName => "Android";
        public static string operatingSystem => "Android OS 13 / API-33";
        public static int systemMemorySize => 6144;
        public static int graphicsMemorySize => 2048;
        public static int processorCount => Environment.ProcessorCount;
    }

    public enum RuntimeInitializeLoadType { AfterSceneLoad = 0, BeforeSceneLoad = 1, AfterAssembliesLoaded = 2, BeforeSplashScreen = 3, SubsystemRegistration = 4 }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType { get; }
        public RuntimeInitializeOnLoadMethodAttribute() : this(RuntimeInitializeLoadType.AfterSceneLoad) { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }

    /// <summary>Kept in PlayerPrefs.json in Application.persistentDataPath, written by Save (and by
    /// the host when the program quits), as on the phone.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                return store;
            }
        }

        internal static void Reload() { store = null; }

        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; }
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static bool HasKey(string key) => Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        public static void DeleteKey(string key) => Remove(key);
        public static void DeleteAll() { store = new Store(); }

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data));
    }

    /// <summary>Public fields (and [SerializeField] ones) to and from JSON.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// In this stub, System.Text.Json writes public properties as well as public fields and
        /// skips private [SerializeField] fields, unlike Unity's JsonUtility, which writes only
        /// serialized fields.
        /// </summary>
        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
        /// <summary>
        /// The prettyPrint flag is ignored in this stub, so the output is never indented, unlike
        /// Unity, which indents the output when the flag is true.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint) => ToJson(obj);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.Diagnostics
{
    public enum ForcedCrashCategory { AccessViolation, FatalError, Abort, PureVirtualFunction, MonoAbort }

    /// <summary>The crash a forced crash brings: the frame loop lets it through, so the program ends.</summary>
    public class ForcedCrashException : Exception
    {
        public readonly ForcedCrashCategory category;
        public ForcedCrashException(ForcedCrashCategory category) : base("Forced crash: " + category) { this.category = category; }
    }

    public static class Utils
    {
        /// <summary>
        /// Throwing an exception here is the only crash in this stub. A catch block can stop it,
        /// unlike Unity, where the crash ends the process at once.
        /// </summary>
        public static void ForceCrash(ForcedCrashCategory crashCategory) => throw new ForcedCrashException(crashCategory);
    }
}
