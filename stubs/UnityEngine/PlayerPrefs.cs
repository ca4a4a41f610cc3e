// Stands in for Unity's PlayerPrefs: values in memory, written as JSON to Engine.PrefsPath by Save and read when the path is set.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        internal static void Load()
        {
            values.Clear();
            string path = Engine.PrefsPath;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return;
            }
            JObject json = JObject.Parse(File.ReadAllText(path));
            foreach (JProperty p in ((JObject)json["ints"] ?? new JObject()).Properties())
            {
                values[p.Name] = (int)p.Value;
            }
            foreach (JProperty p in ((JObject)json["floats"] ?? new JObject()).Properties())
            {
                values[p.Name] = (float)p.Value;
            }
            foreach (JProperty p in ((JObject)json["strings"] ?? new JObject()).Properties())
            {
                values[p.Name] = (string)p.Value;
            }
        }

        public static void Save()
        {
            string path = Engine.PrefsPath;
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            var json = new JObject { ["ints"] = new JObject(), ["floats"] = new JObject(), ["strings"] = new JObject() };
            foreach (KeyValuePair<string, object> p in values)
            {
                string group = p.Value is int ? "ints" : p.Value is float ? "floats" : "strings";
                ((JObject)json[group])[p.Key] = JToken.FromObject(p.Value);
            }
            File.WriteAllText(path, json.ToString(Formatting.Indented));
        }

        static T Get<T>(string key, T defaultValue)
        {
            return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }
}
