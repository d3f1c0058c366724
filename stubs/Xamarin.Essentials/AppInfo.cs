// Stand-in for Xamarin.Essentials.AppInfo: the version of the Covi assembly.
using System;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        public static string VersionString =>
            AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == "Covi").GetName().Version.ToString(3);
    }
}
