// Part of a stand-in for the Unity engine (not the real engine): PlayerPrefs kept in a JSON file.
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    // Stored as {"key":"value",...} in "PlayerPrefs.prefs" in $PLAYERPREFS_DIR (default: the
    // current folder). No cache: every read loads the file and every change rewrites it at once.
    public static class PlayerPrefs
    {
        static readonly object Gate = new object();

        static string FilePath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("PLAYERPREFS_DIR");
                return Path.Combine(string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir, "PlayerPrefs.prefs");
            }
        }

        static JsonObject Load()
        {
            try { return JsonNode.Parse(File.ReadAllText(FilePath)) as JsonObject ?? new JsonObject(); }
            catch (Exception e) when (e is IOException || e is JsonException) { return new JsonObject(); }
        }

        static void Change(Action<JsonObject> change)
        {
            lock (Gate)
            {
                JsonObject data = Load();
                change(data);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
                File.WriteAllText(FilePath, data.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            }
        }

        public static void SetString(string key, string value) => Change(d => d[key] = value ?? "");
        public static string GetString(string key) => Load()[key]?.GetValue<string>() ?? "";
        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static void DeleteAll() => Change(d => d.Clear());
    }
}
