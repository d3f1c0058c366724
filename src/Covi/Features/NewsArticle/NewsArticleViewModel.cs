using System;
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.Components.InfoView;
using Covi.Features.NewsArticle.Resources;
using Covi.Features.Newsfeed;
using Covi.Features.Shared;
using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;
using Xamarin.Essentials;

namespace Covi.Features.NewsArticle
{
    public class NewsArticleViewModel : PageViewModelBase, IInitialize
    {
        public const string ArticleIdKey = "ArticleId";

        private readonly NewsService _newsService;
        private string _articleId;
        private Article _article;
        private InfoViewModel _infoViewModel;

        public NewsArticleViewModel(NewsService newsService)
        {
            _newsService = newsService;
            OpenVideoLinkCommand = ReactiveCommand.CreateFromTask(OpenVideoLinkAsync);
        }

        public string Source => _article?.Source;

        public string Title => _article?.Title;

        public string Body => _article?.Body;

        public string ImageLink => _article?.ImageLink;

        public bool HasVideoContent => !string.IsNullOrEmpty(_article?.VideoLink);

        public bool HasError => InfoViewModel != null;

        public InfoViewModel InfoViewModel
        {
            get => _infoViewModel;
            private set
            {
                this.RaiseAndSetIfChanged(ref _infoViewModel, value);
                this.RaisePropertyChanged(nameof(HasError));
            }
        }

        public ReactiveCommand<Unit, Unit> OpenVideoLinkCommand { get; }

        public void Initialize(INavigationParameters parameters)
        {
            _articleId = parameters.GetValue<string>(ArticleIdKey);
            _ = LoadAsync();
        }

        private async Task LoadAsync()
        {
            IsBusy = true;
            InfoViewModel = null;
            try
            {
                _article = await _newsService.GetArticleAsync(_articleId);
                foreach (var name in new[] { nameof(Source), nameof(Title), nameof(Body), nameof(ImageLink), nameof(HasVideoContent) })
                {
                    this.RaisePropertyChanged(name);
                }
            }
            catch (Exception e)
            {
                var message = e is PlatformException ? e.Message : Localization.NewsArticle_LoadError_Text;
                InfoViewModel = new InfoViewModel(message, () => _ = LoadAsync());
            }
            finally
            {
                IsBusy = false;
            }
        }

        private async Task OpenVideoLinkAsync()
        {
            if (HasVideoContent)
            {
                await Browser.OpenAsync(_article.VideoLink);
            }
        }
    }
}
