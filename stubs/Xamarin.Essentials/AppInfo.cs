// Stand-in for Xamarin.Essentials.AppInfo: the app's name and the version of the Covi assembly.
using System;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string Name => "Covi";

        public static Version Version =>
            AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == "Covi")?.GetName().Version ?? new Version(1, 0, 0);

        public static string VersionString => Version.ToString(3);
    }
}
