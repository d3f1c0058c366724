// Stand-in for the phone: the platform services Xamarin.Forms.Init would install on an Android phone.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public sealed class PhonePlatform : IPlatformServices
    {
        public bool IsInvokeRequired => Thread.CurrentThread != UiQueue.Thread;

        /// <summary>
        /// Always Light, whatever the system setting.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => UiQueue.Post(action);

        public Ticker CreateTicker() => throw new NotSupportedException();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        /// <summary>
        /// Unlike Android, every named size is 14 and every named color is Color.Default.
        /// </summary>
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public IIsolatedStorageFile GetUserStoreForApplication() => new PhoneStorage();

        /// <summary>
        /// Only prints the link, where Android opens it in another app.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("[launcher] " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback) =>
            Task.Delay(interval).ContinueWith(_ => UiQueue.Post(() =>
            {
                if (callback())
                {
                    StartTimer(interval, callback);
                }
            }));

        public void QuitApplication() => Environment.Exit(0);

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
    }
}
