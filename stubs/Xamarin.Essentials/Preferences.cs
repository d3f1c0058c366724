// Stand-in for Xamarin.Essentials.Preferences: values kept in preferences.json so they last across starts.
using System;
using System.Globalization;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private const string File = "preferences.json";

        public static bool ContainsKey(string key) => FileStore.ContainsKey(File, key);

        public static void Remove(string key) => FileStore.Change(File, values => values.Remove(key));

        public static void Clear() => FileStore.Change(File, values =>
        {
            values.Clear();
            return true;
        });

        public static string Get(string key, string defaultValue) => FileStore.Get(File, key) ?? defaultValue;

        public static bool Get(string key, bool defaultValue) => Get(key, defaultValue, bool.TryParse);

        public static int Get(string key, int defaultValue) =>
            Get(key, defaultValue, (string s, out int v) => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v));

        public static long Get(string key, long defaultValue) =>
            Get(key, defaultValue, (string s, out long v) => long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v));

        public static double Get(string key, double defaultValue) =>
            Get(key, defaultValue, (string s, out double v) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v));

        public static DateTime Get(string key, DateTime defaultValue) =>
            Get(key, defaultValue, (string s, out DateTime v) => DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out v));

        public static void Set(string key, string value)
        {
            if (value == null)
            {
                Remove(key);
                return;
            }

            FileStore.Change(File, values =>
            {
                values[key] = value;
                return true;
            });
        }

        public static void Set(string key, bool value) => Set(key, value.ToString());

        public static void Set(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Set(string key, long value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void Set(string key, double value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

        public static void Set(string key, DateTime value) => Set(key, value.ToString("O", CultureInfo.InvariantCulture));

        private delegate bool TryParse<T>(string text, out T value);

        private static T Get<T>(string key, T defaultValue, TryParse<T> parse)
        {
            var text = FileStore.Get(File, key);
            return text != null && parse(text, out var value) ? value : defaultValue;
        }
    }
}
