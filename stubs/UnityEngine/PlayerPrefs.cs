// Stand-in for Unity's UnityEngine.PlayerPrefs (plain C# replacement, not Unity): kept in prefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

        static Store Prefs
        {
            get
            {
                if (store == null)
                {
                    Load();
                }
                return store;
            }
        }

        internal static void Load()
        {
            store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Prefs));
        }

        static void Set<T>(Dictionary<string, T> into, string key, T value)
        {
            DeleteKey(key);
            into[key] = value;
            // Every set writes the file at once. Unity keeps changes in memory and writes them to
            // disk on Save or when the application quits.
            Save();
        }

        static T Get<T>(Dictionary<string, T> from, string key, T defaultValue)
        {
            return from.TryGetValue(key, out T value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(Prefs.ints, key, value); }

        public static int GetInt(string key, int defaultValue = 0) { return Get(Prefs.ints, key, defaultValue); }

        public static void SetFloat(string key, float value) { Set(Prefs.floats, key, value); }

        public static float GetFloat(string key, float defaultValue = 0f) { return Get(Prefs.floats, key, defaultValue); }

        public static void SetString(string key, string value) { Set(Prefs.strings, key, value); }

        public static string GetString(string key, string defaultValue = "") { return Get(Prefs.strings, key, defaultValue); }

        public static bool HasKey(string key)
        {
            return Prefs.ints.ContainsKey(key) || Prefs.floats.ContainsKey(key) || Prefs.strings.ContainsKey(key);
        }

        /// <summary>
        /// This is private here, while Unity's PlayerPrefs.DeleteKey is public.
        /// </summary>
        static void DeleteKey(string key)
        {
            if (Prefs.ints.Remove(key) | Prefs.floats.Remove(key) | Prefs.strings.Remove(key))
            {
                Save();
            }
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }
    }
}
