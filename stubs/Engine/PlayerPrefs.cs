// Stand-in for the Unity engine's PlayerPrefs: int and float values kept in one JSON file
// (PlayerPrefs.json) under Application.persistentDataPath, written on every change, so progress
// survives a restart of the process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public sealed class PlayerPrefs
    {
        sealed class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        }

        static readonly JsonSerializerOptions options =
            new JsonSerializerOptions { WriteIndented = true, NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };
        static Store store;

        static string FilePath => Path.Combine(Host.PersistentDataPath, "PlayerPrefs.json");

        static Store Data
        {
            get
            {
                if (store == null) Load();
                return store;
            }
        }

        // (Re)reads the file of the current data path.
        internal static void Load()
        {
            store = null;
            try
            {
                if (File.Exists(FilePath)) store = JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath), options);
            }
            catch (Exception e)
            {
                Host.Print("Warning: PlayerPrefs file " + FilePath + " could not be read: " + e.Message);
            }
            store = store ?? new Store();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllText(FilePath + ".tmp", JsonSerializer.Serialize(Data, options));
            File.Move(FilePath + ".tmp", FilePath, true);
        }

        static void Set<T>(Dictionary<string, T> table, string key, T value)
        {
            Remove(key);
            table[key] = value;
            Save();
        }

        static T Get<T>(Dictionary<string, T> table, string key, T defaultValue) => table.TryGetValue(key, out T v) ? v : defaultValue;

        static void Remove(string key)
        {
            Data.ints.Remove(key);
            Data.floats.Remove(key);
        }

        public static void SetInt(string key, int value) => Set(Data.ints, key, value);
        public static void SetFloat(string key, float value) => Set(Data.floats, key, value);
        public static int GetInt(string key, int defaultValue = 0) => Get(Data.ints, key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(Data.floats, key, defaultValue);
    }
}
