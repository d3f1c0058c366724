/*
 * Loads when the page is initialized. It reads the stored account, chooses between the restricted
 * view and the rumours list, and fetches rumours only for registered accounts. Any exception
 * replaces the content with an info view whose retry reruns the whole load. IsBusy is cleared in
 * every outcome.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Covi.Features.AccountFeaturesInformation;
using Covi.Features.Components.InfoView;
using Covi.Resources;
using Covi.Services;
using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Rumours
{
    /// <summary>
    /// Rumours from the server for registered accounts; for anonymous ones, what an account gives and the way to one.
    /// </summary>
    public class RumoursViewModel : RestrictedViewModelBase, IInitialize
    {
        private readonly AccountStorage _accountStorage;
        private readonly PlatformClient _platformClient;
        private bool _showRumours;
        private IReadOnlyList<Rumour> _rumours;
        /// <summary>
        /// Non-null only while the latest load has failed; cleared at the start of each load.
        /// </summary>
        private InfoViewModel _infoViewModel;

        public RumoursViewModel(INavigationService navigationService, AccountStorage accountStorage, PlatformClient platformClient)
            : base(navigationService)
        {
            _accountStorage = accountStorage;
            _platformClient = platformClient;
        }

        public string RumoursLogoImageSource => LogoImageSource;

        public IReadOnlyList<string> RumoursInformationItemsList => InformationItems;

        public bool ShowRumours
        {
            get => _showRumours;
            private set => this.RaiseAndSetIfChanged(ref _showRumours, value);
        }

        public IReadOnlyList<Rumour> Rumours
        {
            get => _rumours;
            private set => this.RaiseAndSetIfChanged(ref _rumours, value);
        }

        public InfoViewModel InfoViewModel
        {
            get => _infoViewModel;
            private set => this.RaiseAndSetIfChanged(ref _infoViewModel, value);
        }

        public void Initialize(INavigationParameters parameters)
        {
            // Prism calls Initialize once per page creation, unlike OnNavigatedTo, so returning to
            // the page does not refetch.
            _ = LoadAsync();
        }

        private async Task LoadAsync()
        {
            IsBusy = true;
            InfoViewModel = null;
            try
            {
                var account = await _accountStorage.GetAsync();
                // With no stored account, null != false evaluates to true, so the account is
                // treated as anonymous.
                ShowRestricted = account?.IsAnonymous != false;
                ShowRumours = !ShowRestricted;
                if (ShowRumours)
                {
                    // When the view is restricted, or when this fetch throws, Rumours keeps
                    // whatever value it had before.
                    Rumours = await _platformClient.GetAsync<List<Rumour>>("api/rumours");
                }
            }
            catch (Exception e)
            {
                // Platform refusals show the server's message; any other exception shows the
                // common error text.
                InfoViewModel = new InfoViewModel(e is PlatformException ? e.Message : Localization.Common_Error_Text, () => _ = LoadAsync());
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
