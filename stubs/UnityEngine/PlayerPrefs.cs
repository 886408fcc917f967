// Stand-in for the Unity engine: PlayerPrefs, kept in a JSON file that the next start reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Saved ints, floats and strings. A missing key, or one saved as another type, reads as 0, 0
    /// or "".
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// The file the values are kept in; by default one for each program, in the user's
        /// settings folder.
        /// </summary>
        public static string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "unity3d", Assembly.GetEntryAssembly()?.GetName().Name ?? "Player", "PlayerPrefs.json");

        static Store store;
        static string loadedFrom;

        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store Data
        {
            get
            {
                if (store == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
                }
                return store;
            }
        }

        public static int GetInt(string key) => Data.Ints.TryGetValue(key, out int value) ? value : 0;

        public static float GetFloat(string key) => Data.Floats.TryGetValue(key, out float value) ? value : 0;

        public static string GetString(string key) => Data.Strings.TryGetValue(key, out string value) ? value : "";

        public static void SetInt(string key, int value)
        {
            Remove(key);
            Data.Ints[key] = value;
            Save();
        }

        public static void SetFloat(string key, float value)
        {
            Remove(key);
            Data.Floats[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            Remove(key);
            Data.Strings[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            loadedFrom = FilePath;
            Save();
        }

        static void Remove(string key)
        {
            Data.Ints.Remove(key);
            Data.Floats.Remove(key);
            Data.Strings.Remove(key);
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
        }
    }
}
