using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.AccountFeaturesInformation;
using Covi.Features.CreateProfile;
using Covi.Features.Shared;
using Covi.Features.UserLogIn;
using Covi.Services;
using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;
using AccountInfo = Covi.Features.AccountFeaturesInformation.Resources.Localization;

namespace Covi.Features.Polls
{
    /// <summary>
    /// The polls web page for registered accounts; for anonymous ones, what an account gives and the way to one.
    /// </summary>
    public class PollsViewModel : PageViewModelBase, INavigationAware
    {
        private readonly AccountStorage _accountStorage;
        private bool _showRestricted;
        private bool _showPolls;
        private string _pollsUri;

        public PollsViewModel(INavigationService navigationService, AccountStorage accountStorage)
        {
            _accountStorage = accountStorage;
            CreateAccountCommand = ReactiveCommand.CreateFromTask(() => navigationService.NavigateAsync(nameof(AccountInformationPage),
                new NavigationParameters { { AccountInformationViewModel.NextPageParameter, nameof(CreateProfilePage) } }));
            LogInCommand = ReactiveCommand.CreateFromTask(() => navigationService.NavigateAsync(nameof(AccountInformationPage),
                new NavigationParameters { { AccountInformationViewModel.NextPageParameter, nameof(UserLogInPage) } }));
        }

        public string PollsLogoImageSource => "resource://Covi.Features.AccountFeaturesInformation.Resources.Images.hb_logo.svg";

        public IReadOnlyList<string> PollsInformationItemsList { get; } = new[]
        {
            AccountInfo.AccountInfo_Item1_Text,
            AccountInfo.AccountInfo_Item2_Text,
            AccountInfo.AccountInfo_Item3_Text,
        };

        public ReactiveCommand<Unit, INavigationResult> CreateAccountCommand { get; }

        public ReactiveCommand<Unit, INavigationResult> LogInCommand { get; }

        public bool ShowRestricted
        {
            get => _showRestricted;
            private set => this.RaiseAndSetIfChanged(ref _showRestricted, value);
        }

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
            ShowRestricted = account?.IsAnonymous != false;
            ShowPolls = !ShowRestricted;
            PollsUri = ShowPolls ? PlatformClient.ServerAddress + "pages/polls" : null;
            IsBusy = false;
        }
    }
}
