/*
 * On each navigation to the page, decides from the stored account whether to show the polls web
 * page or the restricted content. A missing or anonymous account gets the restricted view, and
 * PollsUri is set only for registered accounts.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Covi.Features.AccountFeaturesInformation;
using Covi.Services;
using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Polls
{
    /// <summary>
    /// The polls web page for registered accounts; for anonymous ones, what an account gives and the way to one.
    /// </summary>
    public class PollsViewModel : RestrictedViewModelBase, INavigationAware
    {
        private readonly AccountStorage _accountStorage;
        private bool _showPolls;
        private string _pollsUri;

        public PollsViewModel(INavigationService navigationService, AccountStorage accountStorage)
            : base(navigationService)
        {
            _accountStorage = accountStorage;
        }

        public string PollsLogoImageSource => LogoImageSource;

        public IReadOnlyList<string> PollsInformationItemsList => InformationItems;

        public bool ShowPolls
        {
            get => _showPolls;
            private set => this.RaiseAndSetIfChanged(ref _showPolls, value);
        }

        public string PollsUri
        {
            get => _pollsUri;
            private set => this.RaiseAndSetIfChanged(ref _pollsUri, value);
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            _ = LoadAsync();
        }

        private async Task LoadAsync()
        {
            IsBusy = true;
            var account = await _accountStorage.GetAsync();
            // With no stored account, null != false evaluates to true, so a missing account counts
            // as anonymous.
            ShowRestricted = account?.IsAnonymous != false;
            ShowPolls = !ShowRestricted;
            // Rebuilt from the current server address on each visit, so a changed address takes
            // effect the next time. Set to null while the restricted view is shown.
            PollsUri = ShowPolls ? PlatformClient.ServerAddress + "pages/polls" : null;
            IsBusy = false;
        }
    }
}
