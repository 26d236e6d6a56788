// Part of a stand-in for the Unity engine (not the real engine): PlayerPrefs kept in a JSON file.
using System;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    // Stored in "PlayerPrefs.prefs" in $PLAYERPREFS_DIR (default: the current folder) as
    // {"key":{"type":"int|float|string","value":...}}. No cache: every read loads the file,
    // every change rewrites it at once (atomically, via a temporary file).
    public static class PlayerPrefs
    {
        static readonly object Gate = new object();

        static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
                return Path.GetFullPath(Path.Combine(string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir, "PlayerPrefs.prefs"));
            }
        }

        static JsonObject Load()
        {
            try { return JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject ?? new JsonObject(); }
            catch (Exception e) when (e is IOException || e is JsonException || e is UnauthorizedAccessException) { return new JsonObject(); }
        }

        static void Change(Action<JsonObject> change)
        {
            lock (Gate)
            {
                JsonObject data = Load();
                change(data);
                string path = FilePath, temp = path + "." + Environment.ProcessId + ".tmp";
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(temp, data.ToJsonString(new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
                File.Move(temp, path, true);
            }
        }

        static void Set(string key, string type, JsonNode value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            Change(d => d[key] = new JsonObject { ["type"] = type, ["value"] = value });
        }

        static T Get<T>(string key, string type, Func<JsonNode, T> convert, T defaultValue)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            try { return Load()[key] is JsonObject e && e["type"]?.GetValue<string>() == type ? convert(e["value"]) : defaultValue; }
            catch (Exception ex) when (ex is InvalidOperationException || ex is FormatException || ex is NullReferenceException) { return defaultValue; }
        }

        public static void SetString(string key, string value) => Set(key, "string", JsonValue.Create(value ?? ""));
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key, "string", n => n.GetValue<string>(), defaultValue);

        public static void SetInt(string key, int value) => Set(key, "int", JsonValue.Create(value));
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, "int", n => n.GetValue<int>(), defaultValue);

        public static void SetFloat(string key, float value) =>
            Set(key, "float", float.IsFinite(value) ? JsonValue.Create(value) : JsonValue.Create(value.ToString("R", CultureInfo.InvariantCulture)));
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key, "float",
            n => n.GetValueKind() == JsonValueKind.String ? float.Parse(n.GetValue<string>(), NumberStyles.Float, CultureInfo.InvariantCulture) : n.GetValue<float>(),
            defaultValue);

        public static bool HasKey(string key) => key != null && Load().ContainsKey(key);
        public static void DeleteKey(string key) { if (key != null) Change(d => d.Remove(key)); }
        public static void DeleteAll() => Change(d => d.Clear());
        public static void Save() { } // every change is already written
    }
}
