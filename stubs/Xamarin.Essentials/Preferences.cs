// Stand-in for Xamarin.Essentials.Preferences: values kept in preferences.json so they last across starts.
namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private const string File = "preferences.json";

        public static void Remove(string key) => FileStore.Change(File, values => values.Remove(key));

        public static string Get(string key, string defaultValue) => FileStore.Get(File, key) ?? defaultValue;

        public static bool Get(string key, bool defaultValue) => bool.TryParse(FileStore.Get(File, key), out var value) ? value : defaultValue;

        public static void Set(string key, string value) => FileStore.Change(File, values => values[key] = value);

        public static void Set(string key, bool value) => Set(key, value.ToString());
    }
}
