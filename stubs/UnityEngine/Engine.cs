// Stand-in for Unity's Time, Debug, Application, Screen, PlayerPrefs, JsonUtility and the SerializeField /
// HideInInspector attributes, written from the scripts' calls. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class HideInInspector : Attribute { }

    public static class Time
    {
        /// <summary>
        /// deltaTime, time and frameCount are read-only in Unity and advanced by the engine; here
        /// they are plain fields that change only when assigned, and deltaTime starts at 0.02
        /// seconds.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
        public static float time;
        public static int frameCount;
        internal static float fixedTimeAccumulated;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool quitRequested;
        /// <summary>
        /// Fixed at true in this stub; Unity reports false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static string persistentDataPath
        {
            get
            {
                // Unity derives this path from the company and product names; here it comes from
                // an environment variable or a fixed folder in the user's home, and every read
                // creates the folder.
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "TowerModuleGame");
                Directory.CreateDirectory(path);
                return path;
            }
        }
        /// <summary>
        /// Only sets a flag here; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => quitRequested = true;
        /// <summary>
        /// Only records the URL; Unity's OpenURL opens it with the system.
        /// </summary>
        public static void OpenURL(string url) => OpenedUrls.Add(url);
    }

    public enum FullScreenMode { FullScreenWindow = 1, MaximizedWindow = 2 }
    public struct DisplayInfo { public int width, height; }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
        public static FullScreenMode fullScreenMode = FullScreenMode.FullScreenWindow;
        /// <summary>
        /// Fixed at 1920 by 1080 even after SetResolution; Unity reports the real display.
        /// </summary>
        public static DisplayInfo mainWindowDisplayInfo => new DisplayInfo { width = 1920, height = 1080 };
        public static void SetResolution(int w, int h, FullScreenMode mode) { width = w; height = h; fullScreenMode = mode; }
    }

    // Kept in PlayerPrefs.json under Application.persistentDataPath.
    public static class PlayerPrefs
    {
        static string loadedFrom;
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();

        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    values = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(loadedFrom))
                        : new Dictionary<string, JsonElement>();
                }
                return values;
            }
        }
        static void Set(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            // Each Set rewrites the whole file at once; Unity holds changes in memory until Save
            // or quit.
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v.GetInt32() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out var v) ? v.GetSingle() : defaultValue;
    }

    // Writes and reads public and [SerializeField] fields only, never properties, as Unity's JsonUtility does.
    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
            => Write(obj).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        public static T FromJson<T>(string json) => (T)Read(JsonNode.Parse(json), typeof(T), null);

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType) chain.Insert(0, t);
            return chain.SelectMany(t => t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(SerializedFields.IsSerialized);
        }

        static JsonNode Write(object value)
        {
            switch (value)
            {
                case null: return null;
                case string s: return JsonValue.Create(s);
                case bool b: return JsonValue.Create(b);
                case Enum e: return JsonValue.Create(Convert.ToInt64(e));
                case float f: return JsonValue.Create(f);
                case double d: return JsonValue.Create(d);
                case IConvertible c when value.GetType().IsPrimitive: return JsonValue.Create(Convert.ToInt64(c));
                case Object o: return new JsonObject { ["instanceID"] = o.GetInstanceID() };
                case IList list:
                    var arr = new JsonArray();
                    foreach (object item in list) arr.Add(Write(item));
                    return arr;
            }
            var obj = new JsonObject();
            foreach (FieldInfo f in Fields(value.GetType())) obj[f.Name] = Write(f.GetValue(value));
            return obj;
        }

        static object Read(JsonNode node, Type type, object target)
        {
            if (type == typeof(string)) return node?.GetValue<string>() ?? "";
            if (type.IsEnum) return Enum.ToObject(type, node?.GetValue<long>() ?? 0);
            if (type == typeof(bool)) return node != null && node.GetValue<bool>();
            if (type == typeof(float) || type == typeof(double))
                return Convert.ChangeType(node == null ? 0d : double.Parse(node.ToJsonString(), CultureInfo.InvariantCulture), type);
            if (type.IsPrimitive) return Convert.ChangeType(node == null ? 0L : long.Parse(node.ToJsonString(), CultureInfo.InvariantCulture), type);
            if (typeof(Object).IsAssignableFrom(type)) return null;
            if (type.IsArray)
            {
                Type el = type.GetElementType();
                var items = (node as JsonArray)?.Select(n => Read(n, el, null)).ToList() ?? new List<object>();
                var arr = Array.CreateInstance(el, items.Count);
                for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                return arr;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                if (node is JsonArray a) foreach (JsonNode n in a) list.Add(Read(n, type.GetGenericArguments()[0], null));
                return list;
            }
            object result = target ?? SerializedFields.New(type);
            if (node is JsonObject o)
                foreach (FieldInfo f in Fields(type))
                    if (o.TryGetPropertyValue(f.Name, out JsonNode v)) f.SetValue(result, Read(v, f.FieldType, null));
            return result;
        }
    }
}
