namespace Covi.Services.Http.UriHandlers
{
    /// <summary>
    /// A link a web view is about to open; a handler sets Cancel to keep the web view from opening it.
    /// </summary>
    public class UriOpeningConfig
    {
        public UriOpeningConfig(string url)
        {
            Url = url;
        }

        public string Url { get; }

        public bool Cancel { get; set; }
    }
}
