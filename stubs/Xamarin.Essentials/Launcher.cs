// Stand-in for Xamarin.Essentials.Launcher and Browser: the console phone prints the address it would open.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred,
        External
    }

    public static class Launcher
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));

        public static Task OpenAsync(Uri uri)
        {
            Console.Out.WriteLine("[launcher] " + uri);
            return Task.CompletedTask;
        }

        public static Task<bool> CanOpenAsync(string uri) => Task.FromResult(Uri.IsWellFormedUriString(uri, UriKind.Absolute));
    }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri), BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(Uri uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(new Uri(uri), launchMode);

        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            Console.Out.WriteLine("[browser] " + uri);
            return Task.FromResult(true);
        }
    }
}
