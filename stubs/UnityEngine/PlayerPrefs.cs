// Stands in for the engine's PlayerPrefs: typed values by key, kept in memory, read lazily from
// and written back to PlayerPrefs.json under Application.persistentDataPath on each change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> sValues;
        private static string sLoadedFrom;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        // Each entry: "key": {"type": "int" | "float" | "string", "value": ...}.
        private static Dictionary<string, object> Values
        {
            get
            {
                string file = FilePath;
                if (sValues != null && sLoadedFrom == file)
                    return sValues;
                sValues = new Dictionary<string, object>();
                sLoadedFrom = file;
                if (!File.Exists(file))
                    return sValues;
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                {
                    foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    {
                        string type = p.Value.GetProperty("type").GetString();
                        JsonElement v = p.Value.GetProperty("value");
                        if (type == "int")
                            sValues[p.Name] = v.GetInt32();
                        else if (type == "float")
                            sValues[p.Name] = v.GetSingle();
                        else
                            sValues[p.Name] = v.GetString();
                    }
                }
                return sValues;
            }
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            // Every change rewrites the whole file at once, whereas Unity keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            if (Values.TryGetValue(key, out v) && v is T)
                return (T)v;
            return defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }

        public static void DeleteKey(string key)
        {
            if (Values.Remove(key))
                Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        public static void Save()
        {
            string file = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream stream = File.Create(file))
            using (Utf8JsonWriter w = new Utf8JsonWriter(stream, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (KeyValuePair<string, object> kv in Values)
                {
                    w.WriteStartObject(kv.Key);
                    if (kv.Value is int)
                    {
                        w.WriteString("type", "int");
                        w.WriteNumber("value", (int)kv.Value);
                    }
                    else if (kv.Value is float)
                    {
                        w.WriteString("type", "float");
                        w.WriteNumber("value", (float)kv.Value);
                    }
                    else
                    {
                        w.WriteString("type", "string");
                        w.WriteString("value", (string)kv.Value);
                    }
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
        }

        // Read again from the file on next use (the data folder may have changed).
        internal static void Reset()
        {
            sValues = null;
            sLoadedFrom = null;
        }
    }
}
