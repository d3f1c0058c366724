/*
 * Wraps the loaded article list in the shape that the filter component receives through SetInfo.
 */
using System.Collections.Generic;

namespace Covi.Features.Newsfeed
{
    public class NewsState
    {
        public NewsArticlesList NewsfeedArticlesList { get; set; }
    }

    public class NewsArticlesList
    {
        public IList<Article> Data { get; set; }
    }
}
