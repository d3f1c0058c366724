/*
 * Loads the profile on every navigation to the page. It fills the region with the status card,
 * advice, Bluetooth reminder and encryption status, in that order. Anonymous profiles show a
 * localized name instead of the server's. Platform refusals and HTTP failures replace the region
 * with an info view that retries; other exceptions are not caught here.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Covi.Features.Components.InfoView;
using Covi.Features.ComponentsManagement;
using Covi.Features.Shared;
using Covi.Features.UserProfile.Components.BluetoothReminder;
using Covi.Features.UserProfile.Components.EncryptionStatus;
using Covi.Features.UserProfile.Components.HealthStatusAdvice;
using Covi.Features.UserProfile.Components.UserStatusCard;
using Covi.Services.Http;
using Prism.Navigation;

namespace Covi.Features.UserProfile
{
    public class UserProfileViewModel : PageViewModelBase, INavigationAware
    {
        private readonly PlatformClient _client;

        public UserProfileViewModel(PlatformClient client)
        {
            _client = client;
        }

        public RegionManager UserProfileRegion { get; } = new RegionManager();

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
            try
            {
                var profile = await _client.GetAsync<ProfileResponse>("api/profile");
                var userName = profile.IsAnonymous ? Covi.Resources.Localization.Common_Anonymous_UserName_Text : profile.UserName;
                // DateTimeOffset.Now is taken once per load, so the countdown stays fixed until
                // the next load.
                UserProfileRegion.SetComponents(
                    new UserStatusCardViewModel(userName, profile.HealthStatus, DateTimeOffset.Now),
                    new HealthStatusAdviceViewModel(profile.HealthStatus),
                    new BluetoothReminderViewModel(),
                    new EncryptionStatusViewModel());
            }
            catch (Exception e) when (e is PlatformException || e is HttpRequestException)
            {
                // Retry reruns the full load, including the busy flag.
                UserProfileRegion.SetComponents(new InfoViewModel(e.Message, () => _ = LoadAsync()));
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
