// Stand-in for the Unity engine (headless): Debug, Application, Time, Input, PlayerPrefs, Resources, assets, scenes, Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Headless;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild => true;
        static void Write(string prefix, object message) => HeadlessPlayer.Out.WriteLine(prefix + (message ?? "Null"));
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarning(object message) => Write("[Warning] ", message);
        public static void LogWarningFormat(string format, params object[] args) => Write("[Warning] ", string.Format(format, args));
        public static void LogError(object message) => Write("[Error] ", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("[Error] ", string.Format(format, args));
        public static void LogException(Exception exception) => Write("[Exception] ", exception);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static string version => "1.0.0";
        public static string identifier => "com.example.game";
        public static bool isEditor => false;
        public static bool isMobilePlatform => false;
        public static string persistentDataPath => Path.GetTempPath();
        public static void OpenURL(string url)
        {
            HeadlessPlayer.LastOpenedUrl = url;
            HeadlessPlayer.Out.WriteLine("[OpenURL] " + url);
        }
        public static void Quit() { }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => HeadlessPlayer.DeviceId;
        public static string deviceModel => "Headless";
        public static string operatingSystem => Environment.OSVersion.ToString();
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Time
    {
        public static float time => (float)HeadlessPlayer.clock;
        public static float deltaTime => HeadlessPlayer.FrameTime;
        public static float unscaledDeltaTime => HeadlessPlayer.FrameTime;
        public static float realtimeSinceStartup => (float)HeadlessPlayer.clock;
        public static int frameCount => HeadlessPlayer.frameCount;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => HeadlessPlayer.keys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetKey(KeyCode key) => HeadlessPlayer.keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => false;
        public static Vector3 mousePosition => Vector3.zero;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> data = new Dictionary<string, object>();

        internal static void Load(string file)
        {
            data.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (var e in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file)))
                data[e.Key] = e.Value.ValueKind == JsonValueKind.String ? e.Value.GetString()
                    : e.Value.TryGetInt32(out var i) && !e.Value.GetRawText().Contains('.') ? (object)i : e.Value.GetSingle();
        }
        public static void Save()
        {
            if (HeadlessPlayer.PrefsFile != null) File.WriteAllText(HeadlessPlayer.PrefsFile, JsonSerializer.Serialize(data));
        }
        static void Set(string key, object value) { data[key] = value; Save(); }
        static T Get<T>(string key, T def) =>
            !data.TryGetValue(key, out var v) ? def : v is T t ? t : v is string || typeof(T) == typeof(string) ? def : (T)Convert.ChangeType(v, typeof(T));
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static bool HasKey(string key) => data.ContainsKey(key);
        public static void DeleteKey(string key) { data.Remove(key); Save(); }
        public static void DeleteAll() { data.Clear(); Save(); }
    }

    public static class Resources
    {
        // Text assets come from <ResourcesFolder>/<path>.json|.txt|.bytes; missing art is a blank placeholder.
        public static Object Load(string path) => Load(path, typeof(TextAsset));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Sprite)) return new Sprite { _name = Path.GetFileName(path), texture = new Texture2D(2, 2) };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { _name = Path.GetFileName(path) };
            if (!typeof(TextAsset).IsAssignableFrom(type) || HeadlessPlayer.ResourcesFolder == null) return null;
            var file = new[] { ".json", ".txt", ".bytes" }.Select(e => Path.Combine(HeadlessPlayer.ResourcesFolder, path + e)).FirstOrDefault(File.Exists);
            return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { _name = Path.GetFileName(path) };
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; }
        public TextAsset(byte[] bytes) { this.bytes = bytes; }
        public string text => System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public bool LoadImage(byte[] data) => true;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, _name = texture?.name };
    }

    public class Material : Object { }
    public class Font : Object { }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public void Call(string methodName, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public T Call<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public T Get<T>(string fieldName) => throw new PlatformNotSupportedException("Android only");
        public T GetStatic<T>(string fieldName) => throw new PlatformNotSupportedException("Android only");
        public void CallStatic(string methodName, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public T CallStatic<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => HeadlessPlayer.LoadSceneAsync(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = HeadlessPlayer.activeScene.index, name = HeadlessPlayer.activeScene.name };
    }
}
