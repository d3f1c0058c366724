using System;
using Xamarin.Essentials;

namespace Covi.Services.Http.UriHandlers
{
    /// <summary>
    /// Lets a web view open only its own page; any other link is cancelled there and opened outside the app.
    /// </summary>
    public class UriOpeningHandler
    {
        private readonly string _pageUri;

        public UriOpeningHandler(string pageUri)
        {
            _pageUri = pageUri;
        }

        public void OnUriOpen(UriOpeningConfig config)
        {
            var isAbsolute = Uri.TryCreate(config.Url, UriKind.Absolute, out var uri);
            if (isAbsolute && string.Equals(uri.GetLeftPart(UriPartial.Path), new Uri(_pageUri).GetLeftPart(UriPartial.Path), StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            config.Cancel = true;
            if (isAbsolute)
            {
                _ = Launcher.OpenAsync(uri);
            }
        }
    }
}
