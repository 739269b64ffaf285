// Stand-in for Plugin.Settings: named values kept in a JSON file (settings.json) in the phone's data folder.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    /// <summary>
    /// Only string, int and bool values and Clear are declared here. Plugin.Settings' ISettings
    /// also covers types such as long, double, DateTime and Guid, has Remove and Contains, and
    /// takes an optional file name on each call.
    /// </summary>
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, int value);
        bool AddOrUpdateValue(string key, bool value);
        void Clear();
    }
}

namespace Plugin.Settings
{
    public static class CrossSettings
    {
        /// <summary>
        /// Set by the phone: the folder of settings.json; null keeps the values in memory only.
        /// </summary>
        public static string DataFolder { get; set; }

        public static ISettings Current { get; } = new FileSettings();

        class FileSettings : ISettings
        {
            static readonly DataContractJsonSerializer serializer = new DataContractJsonSerializer(
                typeof(Dictionary<string, string>), new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });

            readonly object gate = new object();
            Dictionary<string, string> values = new Dictionary<string, string>();
            string loadedFolder;

            /// <summary>
            /// Values are kept in settings.json rather than in the platform's preferences store,
            /// which is where Plugin.Settings keeps them.
            /// </summary>
            string FilePath => Path.Combine(DataFolder, "settings.json");

            // Reloads when the phone points the store at another folder.
            void Load()
            {
                if (loadedFolder == DataFolder)
                    return;
                loadedFolder = DataFolder;
                values = new Dictionary<string, string>();
                if (DataFolder != null && File.Exists(FilePath))
                {
                    using (var stream = File.OpenRead(FilePath))
                        values = (Dictionary<string, string>)serializer.ReadObject(stream);
                }
            }

            void Save()
            {
                if (DataFolder == null)
                    return;
                Directory.CreateDirectory(DataFolder);
                using (var stream = File.Create(FilePath))
                    serializer.WriteObject(stream, values);
            }

            string Get(string key)
            {
                lock (gate)
                {
                    Load();
                    return values.TryGetValue(key, out var value) ? value : null;
                }
            }

            bool Set(string key, string value)
            {
                lock (gate)
                {
                    Load();
                    if (value == null)
                        values.Remove(key);
                    else
                        values[key] = value;
                    Save();
                    return true;
                }
            }

            public string GetValueOrDefault(string key, string defaultValue) => Get(key) ?? defaultValue;

            public int GetValueOrDefault(string key, int defaultValue) =>
                int.TryParse(Get(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : defaultValue;

            public bool GetValueOrDefault(string key, bool defaultValue) =>
                bool.TryParse(Get(key), out var value) ? value : defaultValue;

            public bool AddOrUpdateValue(string key, string value) => Set(key, value);

            public bool AddOrUpdateValue(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

            public bool AddOrUpdateValue(string key, bool value) => Set(key, value ? "true" : "false");

            public void Clear()
            {
                lock (gate)
                {
                    Load();
                    values.Clear();
                    Save();
                }
            }
        }
    }
}
