// Stand-in for Unity's services: Application, Screen, Debug, PlayerPrefs (kept in a JSON file),
// JsonUtility and WWW (a real GET; WWW_BASE points the game's hosts at this machine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always LinuxPlayer here, whatever machine runs it; Unity reports the platform the player
        /// actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static NetworkReachability internetReachability
        {
            // Reachability depends only on whether WWW_BASE is set, not on any network check as in
            // Unity.
            get { return string.IsNullOrEmpty(Environment.GetEnvironmentVariable("WWW_BASE")) ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>
        /// Only prints the URL; Unity opens it in the browser or its handler.
        /// </summary>
        public static void OpenURL(string url) { Host.Print("Open URL: " + url); }

        public static void Quit()
        {
            PlayerPrefs.Save();
            Host.Print("Application quit");
            Host.quitting = true;
        }
    }

    public static class Screen
    {
        public static int width { get { return Host.screenWidth; } }
        public static int height { get { return Host.screenHeight; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values;

        static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json"; } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                        foreach (var p in JsonDocument.Parse(File.ReadAllText(FilePath)).RootElement.EnumerateObject())
                            values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
    }

    public class WWW
    {
        internal static List<Task> pending = new List<Task>();
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task task;
        public byte[] bytes { get; private set; }
        public string error { get; private set; }

        public WWW(string url)
        {
            string root = Environment.GetEnvironmentVariable("WWW_BASE");
            if (!string.IsNullOrEmpty(root) && url.StartsWith("http://"))
                url = root.TrimEnd('/') + "/" + url.Substring("http://".Length);
            task = Task.Run(async () =>
            {
                try
                {
                    bytes = url.StartsWith("file://") ? File.ReadAllBytes(new Uri(url).LocalPath) : await client.GetByteArrayAsync(url);
                }
                catch (Exception e)
                {
                    error = e.Message;
                    bytes = new byte[0];
                }
            });
            pending.Add(task);
        }

        public bool isDone { get { return task.IsCompleted; } }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

        public void LoadImageIntoTexture(Texture2D texture) { texture.data = bytes; }

        /// <summary>A frame lasts 20 ms of the device's time: downloads go on meanwhile.</summary>
        internal static void AwaitPending()
        {
            if (pending.Count == 0)
                return;
            try
            {
                Task.WaitAll(pending.ToArray(), 20);
            }
            catch (AggregateException)
            {
            }
            pending.RemoveAll(t => t.IsCompleted);
        }
    }
}
