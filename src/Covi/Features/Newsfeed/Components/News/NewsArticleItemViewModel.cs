/*
 * One row of the news feed. It exposes the article's display fields and a command that opens the
 * article page, passing the article's Id under the key the article view model defines.
 */
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.NewsArticle;
using Covi.Features.Shared;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Newsfeed.Components.News
{
    public class NewsArticleItemViewModel : ComponentViewModelBase
    {
        private readonly Article _article;
        private readonly INavigationService _navigationService;

        public NewsArticleItemViewModel(Article article, INavigationService navigationService)
        {
            _article = article;
            _navigationService = navigationService;
            ShowNewsArticleCommand = ReactiveCommand.CreateFromTask(ShowNewsArticleAsync);
        }

        public string Source => _article.Source;

        public string Title => _article.Title;

        public string Summary => _article.Summary;

        public string ImageSource => _article.ImageLink;

        /// <summary>
        /// Both a null and an empty link count as no video, so the marker shows only when a link is
        /// present.
        /// </summary>
        public bool HasVideoContent => !string.IsNullOrEmpty(_article.VideoLink);

        public ReactiveCommand<Unit, Unit> ShowNewsArticleCommand { get; }

        private async Task ShowNewsArticleAsync()
        {
            // Only the Id travels as a parameter, under the key owned by NewsArticleViewModel.
            await _navigationService.NavigateAsync(nameof(NewsArticlePage), new NavigationParameters { { NewsArticleViewModel.ArticleIdKey, _article.Id } });
        }
    }
}
