// Stand-in for Xamarin.Essentials' Preferences: the app's key/value settings on the device, kept in a
// JSON file so that they survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly object sync = new object();

        // Where the settings are kept; tests point it at a file of their own.
        public static string StorePath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SelriTor", "preferences.json");

        public static string Get(string key, string defaultValue)
        {
            lock (sync)
                return Load().TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void Set(string key, string value)
        {
            lock (sync)
            {
                var values = Load();
                values[key] = value;
                Save(values);
            }
        }

        public static void Remove(string key)
        {
            lock (sync)
            {
                var values = Load();
                if (values.Remove(key))
                    Save(values);
            }
        }

        // Tests start from an empty store.
        public static void Clear()
        {
            lock (sync)
                Save(new Dictionary<string, string>());
        }

        static Dictionary<string, string> Load()
        {
            if (!File.Exists(StorePath))
                return new Dictionary<string, string>();
            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(StorePath))
                ?? new Dictionary<string, string>();
        }

        static void Save(Dictionary<string, string> values)
        {
            var folder = Path.GetDirectoryName(Path.GetFullPath(StorePath));
            Directory.CreateDirectory(folder);
            File.WriteAllText(StorePath, JsonSerializer.Serialize(values));
        }
    }
}
