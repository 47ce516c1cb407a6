// Stand-in for Unity's UnityEngine.PlayerPrefs: typed values (int, float, string) kept in memory and
// written to a JSON file on Save() (and when the process exits with unsaved changes, as Unity saves on quit).
// The file is "playerprefs.json" in the current folder unless PlayerPrefs.UseFile(path) picks another.
// File format: { "key": { "type": "int" | "float" | "string", "value": ... }, ... }
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly object gate = new object();
        private static Dictionary<string, object> values; // int, float or string; null until loaded
        private static string filePath = "playerprefs.json";
        private static bool dirty;

        static PlayerPrefs()
        {
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                try { if (dirty) Save(); } catch { }
            };
        }

        /// <summary>Test/start hook: use this file from now on; loads it if it exists, else starts empty.
        /// Unsaved changes to the previous file are dropped.</summary>
        public static void UseFile(string path)
        {
            lock (gate)
            {
                filePath = path;
                values = null;
                dirty = false;
                Load();
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => Set(key, value);

        public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
        public static void SetFloat(string key, float value) => Set(key, value);

        public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static bool HasKey(string key)
        {
            lock (gate) { Load(); return values.ContainsKey(key); }
        }

        public static void Save()
        {
            lock (gate)
            {
                Load();
                string full = Path.GetFullPath(filePath);
                string dir = Path.GetDirectoryName(full);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                using (var stream = new MemoryStream())
                {
                    using (var w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
                    {
                        w.WriteStartObject();
                        foreach (var pair in values)
                        {
                            w.WriteStartObject(pair.Key);
                            switch (pair.Value)
                            {
                                case int i: w.WriteString("type", "int"); w.WriteNumber("value", i); break;
                                case float f: w.WriteString("type", "float"); w.WriteNumber("value", f); break;
                                default: w.WriteString("type", "string"); w.WriteString("value", (string)pair.Value); break;
                            }
                            w.WriteEndObject();
                        }
                        w.WriteEndObject();
                    }
                    string tmp = full + ".tmp";
                    File.WriteAllBytes(tmp, stream.ToArray());
                    File.Move(tmp, full, true);
                }
                dirty = false;
            }
        }

        // A value stored with another type reads as the default, as in Unity.
        private static T Get<T>(string key, T defaultValue)
        {
            lock (gate)
            {
                Load();
                return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
            }
        }

        private static void Set(string key, object value)
        {
            lock (gate) { Load(); values[key] = value; dirty = true; }
        }

        private static void Load()
        {
            if (values != null) return;
            values = new Dictionary<string, object>();
            if (!File.Exists(filePath)) return;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(filePath)))
            {
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    JsonElement v = p.Value.GetProperty("value");
                    switch (p.Value.GetProperty("type").GetString())
                    {
                        case "int": values[p.Name] = v.GetInt32(); break;
                        case "float": values[p.Name] = v.GetSingle(); break;
                        default: values[p.Name] = v.GetString(); break;
                    }
                }
            }
        }
    }
}
