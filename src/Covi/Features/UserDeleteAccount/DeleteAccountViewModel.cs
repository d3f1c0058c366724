/*
 * Drives the delete-account page. The command deletes the account, shows the completed state for
 * CompletedStateDuration, then resets navigation to the welcome page. A failed delete clears the
 * busy flag and leaves the confirmation state in place.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.Shared;
using Covi.Features.Welcome;
using Covi.Services;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.UserDeleteAccount
{
    public class DeleteAccountViewModel : PageViewModelBase
    {
        /// <summary>
        /// How long the completed state stays before navigation, here two seconds.
        /// </summary>
        public static readonly TimeSpan CompletedStateDuration = TimeSpan.FromSeconds(2);

        private bool _isCompletedState;

        public DeleteAccountViewModel(INavigationService navigationService, AccountService accountService)
        {
            DeleteButtonCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                IsBusy = true;
                try
                {
                    await accountService.DeleteAsync();
                }
                finally
                {
                    // Busy ends before the completed state is set. On failure the exception
                    // propagates from here and skips the rest.
                    IsBusy = false;
                }

                IsCompletedState = true;
                await Task.Delay(CompletedStateDuration);
                // The leading '/' rebuilds the navigation stack, so back cannot return to the
                // deleted account's pages.
                await navigationService.NavigateAsync("/NavigationPage/" + nameof(WelcomePage));
            });
        }

        public bool IsCompletedState
        {
            get => _isCompletedState;
            private set
            {
                this.RaiseAndSetIfChanged(ref _isCompletedState, value);
                // The confirmation flag is derived, so its change notice is raised by hand with
                // every change to this one.
                this.RaisePropertyChanged(nameof(IsDeleteDataConfirmationState));
            }
        }

        public bool IsDeleteDataConfirmationState => !IsCompletedState;

        public ReactiveCommand<Unit, Unit> DeleteButtonCommand { get; }
    }
}
