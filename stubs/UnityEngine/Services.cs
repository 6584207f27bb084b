// Stand-in for the engine's services: input, saved preferences, logging, application and screen,
// immediate-mode GUI, gizmos, web requests, JSON, and the device's Java side (which can't be had:
// its calls are printed and return nothing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum KeyCode { None, Escape, Space, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>True during the frame in which the key was pressed.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    /// <summary>Saved settings: kept in the file that UseFile names (read there at once, written
    /// there by Save), or in memory only when none is named.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static void UseFile(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] f = line.Split('\t', 3);
                if (f.Length == 3) values[f[0]] = f[1] == "i" ? int.Parse(f[2], CultureInfo.InvariantCulture) : f[2];
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();

        public static void Save()
        {
            if (file == null) return;
            var text = new StringBuilder();
            foreach (var pair in values)
                text.Append(pair.Key).Append('\t').Append(pair.Value is int ? "i" : "s").Append('\t').Append(pair.Value).Append('\n');
            File.WriteAllText(file, text.ToString());
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static int targetFrameRate;
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static void OpenURL(string url) => Console.WriteLine("[open url] " + url);
    }

    public static class Screen
    {
        public static int height = 720;
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        internal static Vector2? tap;
        /// <summary>The labels of the buttons drawn in the last frame, for the host to show.</summary>
        public static readonly List<string> drawn = new List<string>();
        public static GUISkin skin = new GUISkin();

        /// <summary>Draws a button; true when the host tapped a point inside it this frame.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(text);
            if (tap == null || !position.Contains(tap.Value)) return false;
            tap = null;
            return true;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>The lines drawn in the last frame, for the host to show.</summary>
        public static readonly List<(Vector3 from, Vector3 to, Color color)> lines = new List<(Vector3, Vector3, Color)>();

        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to, color));
    }

    /// <summary>An HTTP GET through the framework's HttpClient (which honours http_proxy); a
    /// coroutine that yields it resumes once it is done. The frame loop runs in simulated time, so the
    /// frame that asks waits for the answer (10 s at most): a request takes one frame.</summary>
    public sealed class WWW : CustomYieldInstruction
    {
        readonly Task request;
        byte[] bytes = new byte[0];

        public WWW(string url) { request = Fetch(url); }

        public bool isDone => request.Wait(TimeSpan.FromSeconds(11));
        public override bool keepWaiting => !isDone;
        public string error { get; private set; }
        public string text => Encoding.UTF8.GetString(bytes);
        /// <summary>The image the answer holds, or null when it is no PNG.</summary>
        public Texture2D texture => Texture2D.FromPng(bytes);

        async Task Fetch(string url)
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                using HttpResponseMessage answer = await client.GetAsync(url);
                if (!answer.IsSuccessStatusCode) error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
                else bytes = await answer.Content.ReadAsByteArrayAsync();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }

    public static class JsonUtility
    {
        /// <summary>The object the JSON's fields describe; empty text gives an object with default fields.</summary>
        public static T FromJson<T>(string json) =>
            string.IsNullOrWhiteSpace(json) ? Activator.CreateInstance<T>() : JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class AndroidJavaObject
    {
        protected readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void CallStatic(string methodName, params object[] args) => Console.WriteLine("[java] " + className + "." + methodName);

        public T GetStatic<T>(string fieldName)
        {
            Console.WriteLine("[java] " + className + "." + fieldName);
            return default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
