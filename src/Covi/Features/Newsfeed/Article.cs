/*
 * A plain data holder for one news item as the news endpoints return it; feed rows read its fields
 * and navigate by its Id.
 */
namespace Covi.Features.Newsfeed
{
    public class Article
    {
        public string Id { get; set; }

        public string Source { get; set; }

        public string Title { get; set; }

        public string Summary { get; set; }

        public string Body { get; set; }

        public string ImageLink { get; set; }

        public string VideoLink { get; set; }
    }
}
