/*
 * Offers three ways in: create a profile, log in, or continue anonymously. The anonymous path
 * signs in, then resets navigation to the main page. A sign-in failure is rethrown as
 * AnonymousSignInException with the same message, which keeps it apart from navigation errors.
 */
using System;
using System.Reactive;
using Covi.Features.AnonymousProfile;
using Covi.Features.CreateProfile;
using Covi.Features.Main;
using Covi.Features.UserLogIn;
using Covi.Services;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Welcome
{
    public class WelcomePageViewModel : ReactiveObject
    {
        public WelcomePageViewModel(INavigationService navigationService, AccountService accountService)
        {
            GoToCreateProfile = ReactiveCommand.CreateFromTask(() => navigationService.NavigateAsync(nameof(CreateProfilePage)));
            LogInCommand = ReactiveCommand.CreateFromTask(() => navigationService.NavigateAsync(nameof(UserLogInPage)));
            GoAnonymouslyCommand = ReactiveCommand.CreateFromTask(async () =>
            {
                try
                {
                    await accountService.SignInAnonymouslyAsync();
                }
                catch (Exception e)
                {
                    // The original exception stays as the inner exception. Navigation below runs
                    // only when sign-in succeeded.
                    throw new AnonymousSignInException(e.Message, e);
                }

                await navigationService.NavigateAsync("/" + nameof(MainPage));
            });
        }

        public ReactiveCommand<Unit, INavigationResult> GoToCreateProfile { get; }

        public ReactiveCommand<Unit, INavigationResult> LogInCommand { get; }

        public ReactiveCommand<Unit, Unit> GoAnonymouslyCommand { get; }
    }
}
