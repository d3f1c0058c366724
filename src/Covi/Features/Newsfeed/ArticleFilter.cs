/*
 * Describes a news filter and its options as api/news/filters returns them; the news service saves
 * chosen option ids per filter id.
 */
using System.Collections.Generic;

namespace Covi.Features.Newsfeed
{
    public class ArticleFilter
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool MultiSelect { get; set; }

        public List<ArticleFilterOption> Options { get; set; } = new List<ArticleFilterOption>();
    }

    public class ArticleFilterOption
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public bool IsDefault { get; set; }
    }
}
