// Stand-in for Xamarin.Essentials.SecureStorage: values kept in securestorage.json so they last across starts.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private const string File = "securestorage.json";

        public static Task<string> GetAsync(string key) => Task.FromResult(FileStore.Get(File, key));

        public static Task SetAsync(string key, string value)
        {
            // Unlike Xamarin.Essentials, which encrypts values, this stub writes them to a plain
            // file.
            FileStore.Change(File, values => values[key] = value);
            return Task.CompletedTask;
        }

        public static void Remove(string key) => FileStore.Change(File, values => values.Remove(key));
    }
}
