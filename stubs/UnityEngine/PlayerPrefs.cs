// Stand-in for the engine's UnityEngine.PlayerPrefs: typed key-value pairs kept in a JSON file under persistentDataPath.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine {
    public static class PlayerPrefs {
        private class Store {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, float> floats = new Dictionary<string, float>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }

        private static Store _store;

        private static string FilePath {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Store Data {
            get {
                if (_store == null) {
                    Reload();
                }
                return _store;
            }
        }

        /// <summary>Reads the file again (the player calls this through Application.persistentDataPath).</summary>
        internal static void Reload() {
            string path = FilePath;
            _store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) ?? new Store() : new Store();
        }

        public static void Save() {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data, Formatting.Indented));
        }

        public static bool HasKey(string key) {
            return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key);
        }

        public static void DeleteKey(string key) {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
            Save();
        }

        public static void DeleteAll() {
            _store = new Store();
            Save();
        }

        public static int GetInt(string key, int defaultValue) {
            int v;
            return Data.ints.TryGetValue(key, out v) ? v : defaultValue;
        }

        /// <summary>
        /// SetInt, SetFloat, SetString, DeleteKey and DeleteAll each rewrite the whole file at once
        /// in this stub, whereas Unity keeps such changes in memory and writes them only on Save or
        /// when the application quits.
        /// </summary>
        public static void SetInt(string key, int value) {
            DeleteTyped(key);
            Data.ints[key] = value;
            Save();
        }

        public static float GetFloat(string key, float defaultValue) {
            float v;
            return Data.floats.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value) {
            DeleteTyped(key);
            Data.floats[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue) {
            string v;
            return Data.strings.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) {
            DeleteTyped(key);
            Data.strings[key] = value;
            Save();
        }

        private static void DeleteTyped(string key) {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
            Data.strings.Remove(key);
        }
    }
}
