// Stand-in for UnityEngine.PlayerPrefs: kept in memory, read on first use from PlayerPrefs.json in
// Application.persistentDataPath and written there by Save().
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object[]> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object[]> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? JsonConvert.DeserializeObject<Dictionary<string, object[]>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, object[]>();
                return values;
            }
        }

        static object Get(string key, string kind)
        {
            return Values.TryGetValue(key, out object[] entry) && (string)entry[0] == kind ? entry[1] : null;
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v = Get(key, "int"); return v == null ? defaultValue : System.Convert.ToInt32(v); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v = Get(key, "float"); return v == null ? defaultValue : System.Convert.ToSingle(v); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v = Get(key, "string"); return v == null ? defaultValue : (string)v; }
        public static void SetInt(string key, int value) { Values[key] = new object[] { "int", value }; }
        public static void SetFloat(string key, float value) { Values[key] = new object[] { "float", value }; }
        public static void SetString(string key, string value) { Values[key] = new object[] { "string", value }; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values)); }

        // The next use reads the file again (a fresh start, or a new GAME_DATA_DIR).
        internal static void Reload() { values = null; }
    }
}
