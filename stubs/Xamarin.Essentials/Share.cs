// Stand-in for Xamarin.Essentials.Share: the console phone prints what would be shared.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Share
    {
        public static Task RequestAsync(string text)
        {
            Console.Out.WriteLine("[share] " + text);
            return Task.CompletedTask;
        }
    }
}
