/*
 * Backs a newsfeed filter bar: the XAML view only loads its markup, while the view model turns a
 * NewsState into a localized count of loaded articles and exposes a command that sends a
 * navigation request through MediatR to open the filters screen. The result text stays null until
 * SetInfo is called.
 */
using System.Threading.Tasks;
using Covi.Features.Filters.Actions;
using Covi.Features.Newsfeed.Resources;
using Covi.Features.Shared;
using MediatR;
using ReactiveUI;
using Xamarin.Forms.Xaml;
using Unit = System.Reactive.Unit;

namespace Covi.Features.Newsfeed.Components.News
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsFilter
    {
        public NewsFilter()
        {
            InitializeComponent();
        }
    }

    public class NewsFilterViewModel : ComponentViewModelBase
    {
        private readonly IMediator _mediator;

        private string _newsArticlesResultFilter;

        public NewsFilterViewModel(IMediator mediator)
        {
            _mediator = mediator;

            ShowNewsFilterCommand = ReactiveCommand.CreateFromTask(ShowNewsFilterAsync);
        }

        public void SetInfo(NewsState state)
        {
            var filterCount = 0;
            // A missing list or missing data leaves the count at 0, so the text is still formatted
            // rather than left stale.
            if (state.NewsfeedArticlesList?.Data != null)
            {
                filterCount = state.NewsfeedArticlesList?.Data.Count ?? 0;
            }

            // With 12 loaded articles, the localized format string is filled with 12.
            NewsArticlesResultFilter = string.Format(Localization.Newsfeed_Filter_Result_Text, filterCount);
        }

        public ReactiveCommand<Unit, Unit> ShowNewsFilterCommand { get; }

        public string NewsArticlesResultFilter
        {
            get => _newsArticlesResultFilter;
            private set
            {
                // Skipping equal values avoids raising PropertyChanged again when SetInfo repeats
                // the same count.
                if (string.Equals(_newsArticlesResultFilter, value))
                {
                    return;
                }

                _newsArticlesResultFilter = value;
                this.RaisePropertyChanged(nameof(NewsArticlesResultFilter));
            }
        }

        /// <summary>
        /// Runs through ShowNewsFilterCommand, which stays executing until Send completes.
        /// </summary>
        private async Task ShowNewsFilterAsync()
        {
            await _mediator.Send(new NavigateToFiltersAction());
        }
    }
}
