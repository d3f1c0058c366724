/*
 * A settings toggle whose value lives in app preferences and defaults to on.
 */
using Covi.Features.Shared;
using ReactiveUI;
using Xamarin.Essentials;

namespace Covi.Features.Settings.Components
{
    public class NotificationsItemViewModel : ComponentViewModelBase
    {
        private const string NotificationsEnabledKey = "notifications_enabled";

        /// <summary>
        /// Read once when the item is built; it is true when nothing has been saved yet.
        /// </summary>
        private bool _isEnabled = Preferences.Get(NotificationsEnabledKey, true);

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                this.RaiseAndSetIfChanged(ref _isEnabled, value);
                // Written on every set, even when the value is unchanged.
                Preferences.Set(NotificationsEnabledKey, value);
            }
        }
    }
}
