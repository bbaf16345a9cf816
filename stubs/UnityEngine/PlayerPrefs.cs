// Stand-in for UnityEngine.PlayerPrefs: a JSON file (env UNITY_PLAYERPREFS_FILE, default ./playerprefs.json),
// written on every change so that a later run finds it.
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static JObject s_data;
        static string s_path;

        static JObject Data
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS_FILE");
                if (string.IsNullOrEmpty(path))
                    path = "playerprefs.json";
                if (s_data == null || path != s_path)
                {
                    s_path = path;
                    s_data = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
                }
                return s_data;
            }
        }

        static JToken Value(string key, JTokenType type)
        {
            JToken v = Data[key];
            return v != null && v.Type == type ? v : null;
        }

        static void Set(string key, JToken value)
        {
            Data[key] = value;
            // Every Set writes the whole file at once, whereas Unity's PlayerPrefs keeps changes
            // in memory until Save or a normal quit.
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            JToken v = Value(key, JTokenType.Integer);
            return v == null ? defaultValue : (int)v;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            JToken v = Value(key, JTokenType.String);
            return v == null ? defaultValue : (string)v;
        }

        public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
        public static void SetString(string key, string value) { Set(key, new JValue(value ?? "")); }

        public static bool HasKey(string key)
        {
            return Data[key] != null;
        }

        public static void DeleteAll()
        {
            Data.RemoveAll();
            Save();
        }

        public static void Save()
        {
            JObject data = Data;
            File.WriteAllText(s_path, data.ToString());
        }

        internal static void Reset()
        {
            s_data = null;
        }
    }
}
