// Stand-in for the Unity engine (a host that is not rebuilt here): PlayerPrefs, the player's saved
// settings, kept as JSON in a file (path: a setting the host or a test may change before first use).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
    public static class PlayerPrefs {
        static string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            "UnityEngine-standin", "PlayerPrefs.json");
        static Dictionary<string, string> values;

        /// <summary>The file the settings are read from and saved to; setting it drops what was not saved.</summary>
        public static string path {
            get { return filePath; }
            set {
                filePath = value;
                values = null;
            }
        }

        static Dictionary<string, string> store {
            get {
                if (values == null) {
                    values = File.Exists(filePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(filePath))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key) {
            return store.ContainsKey(key);
        }

        public static string GetString(string key) {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue) {
            return store.TryGetValue(key, out var v) ? v : defaultValue;
        }

        public static void SetString(string key, string value) {
            store[key] = value;
        }

        public static void Save() {
            string dir = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
            File.WriteAllText(filePath, JsonSerializer.Serialize(store));
        }
    }
}
