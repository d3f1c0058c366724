// Stand-in for the phone's key-value storage: one JSON file per store under LocalApplicationData/Covi.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    internal static class FileStore
    {
        private static readonly object _lock = new object();

        public static string Get(string file, string key)
        {
            lock (_lock)
            {
                return Load(file).TryGetValue(key, out var value) ? value : null;
            }
        }

        public static void Change(string file, Action<Dictionary<string, string>> change)
        {
            lock (_lock)
            {
                var values = Load(file);
                change(values);
                var path = PathOf(file);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, JsonSerializer.Serialize(values));
            }
        }

        private static Dictionary<string, string> Load(string file)
        {
            var path = PathOf(file);
            if (!File.Exists(path))
            {
                return new Dictionary<string, string>();
            }

            return JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>();
        }

        /// <summary>
        /// DoNotVerify returns the path even when the folder is absent; Change creates it.
        /// </summary>
        private static string PathOf(string file) =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Covi", file);
    }
}
