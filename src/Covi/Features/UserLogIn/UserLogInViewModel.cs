/*
 * Validates the log-in form, signs in through the account service and resets navigation to the
 * main page on success. Both field errors are recomputed on every attempt. Each Has... flag is
 * raised together with its text so that bindings update. Platform refusals appear under the
 * password field; other exceptions leave the command.
 */
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.Main;
using Covi.Features.Shared;
using Covi.Resources;
using Covi.Services;
using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.UserLogIn
{
    public class UserLogInViewModel : PageViewModelBase
    {
        private readonly INavigationService _navigationService;
        private readonly AccountService _accountService;
        private string _userName;
        private string _userPassword;
        private string _usernameErrorText;
        private string _passwordErrorText;

        public UserLogInViewModel(INavigationService navigationService, AccountService accountService)
        {
            _navigationService = navigationService;
            _accountService = accountService;
            LogInCommand = ReactiveCommand.CreateFromTask(LogInAsync);
        }

        public string UserName
        {
            get => _userName;
            set => this.RaiseAndSetIfChanged(ref _userName, value);
        }

        public string UserPassword
        {
            get => _userPassword;
            set => this.RaiseAndSetIfChanged(ref _userPassword, value);
        }

        public string UsernameErrorText
        {
            get => _usernameErrorText;
            set
            {
                this.RaiseAndSetIfChanged(ref _usernameErrorText, value);
                // HasUsernameErrorMessage is computed from the text, so it needs its own change
                // notice.
                this.RaisePropertyChanged(nameof(HasUsernameErrorMessage));
            }
        }

        public string PasswordErrorText
        {
            get => _passwordErrorText;
            set
            {
                this.RaiseAndSetIfChanged(ref _passwordErrorText, value);
                this.RaisePropertyChanged(nameof(HasPasswordErrorMessage));
            }
        }

        public bool HasUsernameErrorMessage => !string.IsNullOrEmpty(UsernameErrorText);

        public bool HasPasswordErrorMessage => !string.IsNullOrEmpty(PasswordErrorText);

        public ReactiveCommand<Unit, Unit> LogInCommand { get; }

        private async Task LogInAsync()
        {
            // The name must contain a non-whitespace character, but the password is checked only
            // for emptiness, so a password of spaces passes.
            UsernameErrorText = string.IsNullOrWhiteSpace(UserName) ? Localization.Validation_Required_Text : null;
            PasswordErrorText = string.IsNullOrEmpty(UserPassword) ? Localization.Validation_Required_Text : null;
            // Both checks run before this return, so both fields can show an error at once.
            if (HasUsernameErrorMessage || HasPasswordErrorMessage)
            {
                return;
            }

            IsBusy = true;
            try
            {
                // The name is trimmed to match the whitespace-aware check above; the password is
                // sent as typed.
                await _accountService.LogInAsync(UserName.Trim(), UserPassword);
                // Reached only after the account service has stored the returned account.
                await _navigationService.NavigateAsync("/" + nameof(MainPage));
            }
            catch (PlatformException e)
            {
                // Every platform refusal is shown under the password field, whatever it concerns.
                PasswordErrorText = e.Message;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
