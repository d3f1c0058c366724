/*
 * Wraps the news endpoints of the platform client and keeps the user's chosen filter options in
 * app preferences as JSON. GetArticlesAsync posts the currently saved choices with every request,
 * so saving new choices changes what the next article load returns.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using Covi.Services.Http;
using Xamarin.Essentials;

namespace Covi.Features.Newsfeed
{
    /// <summary>
    /// Loads news and filters from the platform API and keeps the chosen filter options (filter id to option ids).
    /// </summary>
    public class NewsService
    {
        /// <summary>
        /// Preferences key that holds the serialised filter map; only GetChosenFilters and
        /// SaveChosenFilters touch it.
        /// </summary>
        private const string ChosenFiltersKey = "news_filters";

        private readonly PlatformClient _client;

        public NewsService(PlatformClient client)
        {
            _client = client;
        }

        public Task<List<Article>> GetArticlesAsync() =>
            _client.PostAsync<List<Article>>("api/news/articles", new { filters = GetChosenFilters() });

        /// <summary>
        /// A null id becomes an empty segment. Escaping keeps characters such as '/' or '?' inside
        /// one path segment.
        /// </summary>
        public Task<Article> GetArticleAsync(string id) => _client.GetAsync<Article>("api/news/articles/" + Uri.EscapeDataString(id ?? string.Empty));

        public Task<List<ArticleFilter>> GetFiltersAsync() => _client.GetAsync<List<ArticleFilter>>("api/news/filters");

        public Dictionary<string, List<string>> GetChosenFilters()
        {
            // A missing key returns null, so the first run yields an empty map rather than a parse
            // failure.
            var json = Preferences.Get(ChosenFiltersKey, null);
            return string.IsNullOrEmpty(json)
                ? new Dictionary<string, List<string>>()
                : JsonSerializer.Deserialize<Dictionary<string, List<string>>>(json);
        }

        public void SaveChosenFilters(Dictionary<string, List<string>> chosen)
        {
            Preferences.Set(ChosenFiltersKey, JsonSerializer.Serialize(chosen));
        }
    }
}
