/*
 * Fills the settings region once, at construction, with the notifications toggle and then the
 * language row.
 */
using Covi.Features.ComponentsManagement;
using Covi.Features.Settings.Components;
using Prism.Navigation;

namespace Covi.Features.Settings
{
    public class SettingsViewModel
    {
        public SettingsViewModel(INavigationService navigationService)
        {
            SettingsRegion.SetComponents(new NotificationsItemViewModel(), new LanguageSettingsItemViewModel(navigationService));
        }

        public RegionManager SettingsRegion { get; } = new RegionManager();
    }
}
