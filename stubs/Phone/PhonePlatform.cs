// Stand-in for the phone: the platform services Xamarin.Forms.Init would install on an Android phone.
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public sealed class PhonePlatform : IPlatformServices
    {
        private static readonly HttpClient _http = new HttpClient();

        public bool IsInvokeRequired => Thread.CurrentThread != UiQueue.Thread;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => UiQueue.Post(action);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small:
                case NamedSize.Caption: return 12;
                case NamedSize.Medium:
                case NamedSize.Subtitle: return 16;
                case NamedSize.Large:
                case NamedSize.Header: return 20;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await _http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new PhoneStorage();

        public void OpenUriAction(Uri uri) => Console.WriteLine("[launcher] " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback) => UiQueue.AddTimer(interval, callback);

        public void QuitApplication() => Environment.Exit(0);

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            var text = (view as Label)?.Text ?? (view as Button)?.Text ?? (view as InputView)?.Text ?? string.Empty;
            return new SizeRequest(new Size(Math.Min(text.Length * 8, double.IsInfinity(widthConstraint) ? double.MaxValue : widthConstraint), 20));
        }
    }
}
