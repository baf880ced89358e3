// Stand-in for the engine (Unity), not the engine itself; see README.
// Kept in one file outside the repository (PLAYERPREFS_FILE, else the user's local data folder):
// read at first use, written on Save and on quit.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string _filePath = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ??
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ship-game", "playerprefs.json");
        private static Values _values;

        // The host's part: another file, read again at next use, as after a restart of the game.
        public static string FilePath
        {
            get => _filePath;
            set
            {
                _filePath = value;
                _values = null;
            }
        }

        private static Values Stored => _values ??= File.Exists(_filePath)
            ? JsonSerializer.Deserialize<Values>(File.ReadAllText(_filePath))
            : new Values();

        public static float GetFloat(string key, float defaultValue = 0f) =>
            Stored.Floats.TryGetValue(key, out float value) ? value : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) =>
            Stored.Ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static string GetString(string key, string defaultValue = "") =>
            Stored.Strings.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetFloat(string key, float value) => Stored.Floats[key] = value;

        public static void SetInt(string key, int value) => Stored.Ints[key] = value;

        public static void SetString(string key, string value) => Stored.Strings[key] = value;

        public static bool HasKey(string key) =>
            Stored.Floats.ContainsKey(key) || Stored.Ints.ContainsKey(key) || Stored.Strings.ContainsKey(key);

        public static void DeleteKey(string key)
        {
            Stored.Floats.Remove(key);
            Stored.Ints.Remove(key);
            Stored.Strings.Remove(key);
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath)));
            File.WriteAllText(_filePath, JsonSerializer.Serialize(Stored));
        }

        private sealed class Values
        {
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }
    }
}
