// Stand-in for Xamarin.Essentials.Launcher and Browser: the console phone prints the address it would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task OpenAsync(Uri uri)
        {
            Console.Out.WriteLine("[launcher] " + uri);
            return Task.CompletedTask;
        }
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            Console.Out.WriteLine("[browser] " + new Uri(uri));
            return Task.CompletedTask;
        }
    }
}
