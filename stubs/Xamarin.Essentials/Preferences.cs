// Stand-in for Xamarin.Essentials.Preferences (its Android part): values are kept in <Phone.DataDir>/preferences.json,
// re-read when that file or the data folder changes, so they survive a restart of the app.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using StandIn;

namespace Xamarin.Essentials
{
    /// <summary>
    /// Only string, bool and int values are kept; the Essentials class also has Remove, Clear,
    /// ContainsKey and other value types.
    /// </summary>
    public static class Preferences
    {
        static readonly object gate = new object();
        static string loadedPath;
        static DateTime loadedStamp;
        static Dictionary<string, string> values = new Dictionary<string, string>();

        static string FilePath => Path.Combine(Phone.DataDir, "preferences.json");

        public static string Get(string key, string defaultValue) => Read(key) ?? defaultValue;

        public static bool Get(string key, bool defaultValue) => bool.TryParse(Read(key), out var v) ? v : defaultValue;

        public static int Get(string key, int defaultValue) =>
            int.TryParse(Read(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v) ? v : defaultValue;

        public static void Set(string key, string value) => Write(key, value);

        public static void Set(string key, bool value) => Write(key, value.ToString());

        public static void Set(string key, int value) => Write(key, value.ToString(CultureInfo.InvariantCulture));

        static string Read(string key)
        {
            lock (gate)
            {
                Load();
                return values.TryGetValue(key, out var v) ? v : null;
            }
        }

        /// <summary>A null value removes the key, as on the phone.</summary>
        static void Write(string key, string value)
        {
            lock (gate)
            {
                Load();
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                var path = FilePath;
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path + ".tmp", JsonSerializer.Serialize(values));
                File.Move(path + ".tmp", path, true);
                loadedStamp = File.GetLastWriteTimeUtc(path);
            }
        }

        static void Load()
        {
            var path = FilePath;
            var stamp = File.GetLastWriteTimeUtc(path); // a far-past date when the file is missing
            if (path == loadedPath && stamp == loadedStamp)
                return;
            values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
            loadedPath = path;
            loadedStamp = stamp;
        }
    }
}
