/*
 * Runs the news feed page. A load first puts a busy indicator in the region, then replaces it with
 * the filter component followed by one item per article. A failed load shows an info view with a
 * retry instead. Loads happen on the first visit and again only when the navigation parameters
 * carry ReloadNewsKey.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Covi.Features.Components.BusyIndicator;
using Covi.Features.Components.InfoView;
using Covi.Features.ComponentsManagement;
using Covi.Features.Newsfeed.Components.News;
using Covi.Features.Newsfeed.Resources;
using Covi.Features.Shared;
using Covi.Services.Http;
using MediatR;
using Prism.Navigation;

namespace Covi.Features.Newsfeed
{
    public class NewsfeedViewModel : PageViewModelBase, INavigationAware
    {
        /// <summary>
        /// Parameter key that forces a fresh load on return. Only its presence is checked, not its
        /// value.
        /// </summary>
        public const string ReloadNewsKey = "ReloadNews";

        private readonly NewsService _newsService;
        private readonly INavigationService _navigationService;
        private readonly NewsFilterViewModel _newsFilter;
        /// <summary>
        /// Set when a load starts and never reset, so later visits keep the shown components unless
        /// a reload is asked for.
        /// </summary>
        private bool _isLoadStarted;

        public NewsfeedViewModel(NewsService newsService, INavigationService navigationService, IMediator mediator)
        {
            _newsService = newsService;
            _navigationService = navigationService;
            _newsFilter = new NewsFilterViewModel(mediator);
        }

        public RegionManager HomeRegion { get; } = new RegionManager();

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            if (!_isLoadStarted || parameters.ContainsKey(ReloadNewsKey))
            {
                // Fire-and-forget. LoadAsync catches every exception itself and shows the error in
                // the region.
                _ = LoadAsync();
            }
        }

        private async Task LoadAsync()
        {
            _isLoadStarted = true;
            HomeRegion.SetComponents(new BusyIndicatorViewModel());
            try
            {
                var articles = await _newsService.GetArticlesAsync();
                _newsFilter.SetInfo(new NewsState { NewsfeedArticlesList = new NewsArticlesList { Data = articles } });
                HomeRegion.SetComponents(new ComponentViewModelBase[] { _newsFilter }
                    .Concat(articles.Select(article => new NewsArticleItemViewModel(article, _navigationService)))
                    .ToArray());
            }
            catch (Exception e)
            {
                // Server refusals show the server's own message; any other exception shows the
                // localized load error.
                var message = e is PlatformException ? e.Message : Localization.Newsfeed_LoadError_Text;
                // Retry calls LoadAsync again, which first swaps this view for the busy indicator.
                HomeRegion.SetComponents(new InfoViewModel(message, () => _ = LoadAsync()));
            }
        }
    }
}
