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
        /// <summary>
        /// Always true in this stub, while Unity reports true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild => true;
        static void Write(string prefix, object message) => HeadlessPlayer.Out.WriteLine(prefix + (message ?? "Null"));
        public static void Log(object message) => Write("", message);
        public static void LogFormat(string format, params object[] args) => Write("", string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => Write("[Warning] ", string.Format(format, args));
        public static void LogError(object message) => Write("[Error] ", message);
        public static void LogException(Exception exception) => Write("[Exception] ", exception);
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public static class Application
    {
        /// <summary>
        /// Platform, version and identifier are fixed values here, while Unity reports the platform
        /// actually running and the values set for the build.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static string version => "1.0.0";
        public static string identifier => "com.example.game";
        public static void OpenURL(string url)
        {
            HeadlessPlayer.LastOpenedUrl = url;
            HeadlessPlayer.Out.WriteLine("[OpenURL] " + url);
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => HeadlessPlayer.DeviceId;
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
    }

    public enum KeyCode
    {
        None = 0, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => HeadlessPlayer.keys.Contains(key);
        /// <summary>
        /// The pointer always reads as zero here, while Unity gives the current mouse position in
        /// screen pixels.
        /// </summary>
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
                data[e.Key] = e.Value.ValueKind == JsonValueKind.String ? e.Value.GetString() : (object)e.Value.GetInt32();
        }
        internal static void Save()
        {
            if (HeadlessPlayer.PrefsFile != null) File.WriteAllText(HeadlessPlayer.PrefsFile, JsonSerializer.Serialize(data));
        }
        /// <summary>
        /// Every set writes the whole store to the prefs file at once. Unity keeps changes in
        /// memory until PlayerPrefs.Save is called or the application quits.
        /// </summary>
        static void Set(string key, object value) { data[key] = value; Save(); }
        static T Get<T>(string key, T def) => data.TryGetValue(key, out var v) && v is T t ? t : def;
        public static void SetString(string key, string value) => Set(key, value);
        public static void SetInt(string key, int value) => Set(key, value);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static bool HasKey(string key) => data.ContainsKey(key);
    }

    public static class Resources
    {
        // Text assets come from <ResourcesFolder>/<path>.json|.txt|.bytes; missing art is a blank placeholder.
        public static Object Load(string path) => Load(path, typeof(TextAsset));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Sprite)) return new Sprite { _name = Path.GetFileName(path) };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { _name = Path.GetFileName(path) };
            if (!typeof(TextAsset).IsAssignableFrom(type) || HeadlessPlayer.ResourcesFolder == null) return null;
            var file = new[] { ".json", ".txt", ".bytes" }.Select(e => Path.Combine(HeadlessPlayer.ResourcesFolder, path + e)).FirstOrDefault(File.Exists);
            return file == null ? null : new TextAsset { text = File.ReadAllText(file), _name = Path.GetFileName(path) };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The texture's rect and the pivot are ignored, and the sprite only takes the texture's
        /// name. Unity builds the sprite from that region of the texture around the pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { _name = texture?.name };
    }

    // Only compiles: the code calls it on Android alone.
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className) => throw new PlatformNotSupportedException("Android only");
        public T Call<T>(string methodName, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public T Get<T>(string fieldName) => throw new PlatformNotSupportedException("Android only");
        public T GetStatic<T>(string fieldName) => throw new PlatformNotSupportedException("Android only");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => HeadlessPlayer.LoadSceneAsync(sceneBuildIndex);
    }
}
