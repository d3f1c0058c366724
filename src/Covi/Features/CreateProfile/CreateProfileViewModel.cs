/*
 * Drives the sign-up form. Four password rule flags are recomputed on each password change; the
 * create command validates the username, the rules and the confirmation, then registers the
 * account and resets navigation to the main page. Validation errors and a PlatformException from
 * registration both surface through the error properties, and IsBusy is held only during the
 * server call.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.CreateProfile.Resources;
using Covi.Features.Main;
using Covi.Features.Shared;
using Covi.Services;
using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.CreateProfile
{
    public class CreateProfileViewModel : PageViewModelBase
    {
        /// <summary>
        /// Counted in UTF-16 characters; a password of exactly 8 characters passes.
        /// </summary>
        public const int MinPasswordLength = 8;

        private readonly INavigationService _navigationService;
        private readonly AccountService _accountService;
        private string _usernameValue;
        private string _passwordValue;
        private string _passwordConfirmValue;
        private bool _minLengthRuleIsSatisfied;
        private bool _oneUpperCaseRuleIsSatisfied;
        private bool _oneLowerCaseRuleIsSatisfied;
        private bool _oneSpecialSymbolAndOneDigitRuleIsSatisfied;
        private bool _usernameHasAnError;
        private string _usernameErrorText;
        private bool _passwordHasAnError;
        private bool _confirmPasswordHasAnError;
        private string _errorText;

        public CreateProfileViewModel(INavigationService navigationService, AccountService accountService)
        {
            _navigationService = navigationService;
            _accountService = accountService;
            CreateAccountCommand = ReactiveCommand.CreateFromTask(CreateAccountAsync);
            // WhenAnyValue emits the current value at once, so the flags are set (all false for
            // null) at construction and after every change.
            this.WhenAnyValue(x => x.PasswordValue).Subscribe(CheckPasswordRules);
        }

        public string UsernameValue
        {
            get => _usernameValue;
            set => this.RaiseAndSetIfChanged(ref _usernameValue, value);
        }

        public string PasswordValue
        {
            get => _passwordValue;
            set => this.RaiseAndSetIfChanged(ref _passwordValue, value);
        }

        public string PasswordConfirmValue
        {
            get => _passwordConfirmValue;
            set => this.RaiseAndSetIfChanged(ref _passwordConfirmValue, value);
        }

        public bool MinLengthRuleIsSatisfied
        {
            get => _minLengthRuleIsSatisfied;
            private set => this.RaiseAndSetIfChanged(ref _minLengthRuleIsSatisfied, value);
        }

        public bool OneUpperCaseRuleIsSatisfied
        {
            get => _oneUpperCaseRuleIsSatisfied;
            private set => this.RaiseAndSetIfChanged(ref _oneUpperCaseRuleIsSatisfied, value);
        }

        public bool OneLowerCaseRuleIsSatisfied
        {
            get => _oneLowerCaseRuleIsSatisfied;
            private set => this.RaiseAndSetIfChanged(ref _oneLowerCaseRuleIsSatisfied, value);
        }

        public bool OneSpecialSymbolAndOneDigitRuleIsSatisfied
        {
            get => _oneSpecialSymbolAndOneDigitRuleIsSatisfied;
            private set => this.RaiseAndSetIfChanged(ref _oneSpecialSymbolAndOneDigitRuleIsSatisfied, value);
        }

        public bool UsernameHasAnError
        {
            get => _usernameHasAnError;
            private set => this.RaiseAndSetIfChanged(ref _usernameHasAnError, value);
        }

        public string UsernameErrorText
        {
            get => _usernameErrorText;
            private set => this.RaiseAndSetIfChanged(ref _usernameErrorText, value);
        }

        public bool PasswordHasAnError
        {
            get => _passwordHasAnError;
            private set => this.RaiseAndSetIfChanged(ref _passwordHasAnError, value);
        }

        public bool ConfirmPasswordHasAnError
        {
            get => _confirmPasswordHasAnError;
            private set => this.RaiseAndSetIfChanged(ref _confirmPasswordHasAnError, value);
        }

        public string ErrorText
        {
            get => _errorText;
            private set => this.RaiseAndSetIfChanged(ref _errorText, value);
        }

        public ReactiveCommand<Unit, Unit> CreateAccountCommand { get; }

        private void CheckPasswordRules(string password)
        {
            // Null is treated as empty. Example: "Abcdef1!" has 8 characters, an upper-case
            // letter, lower-case letters, the digit '1' and the non-alphanumeric '!', so all four
            // flags are true.
            password = password ?? string.Empty;
            MinLengthRuleIsSatisfied = password.Length >= MinPasswordLength;
            OneUpperCaseRuleIsSatisfied = password.Any(char.IsUpper);
            OneLowerCaseRuleIsSatisfied = password.Any(char.IsLower);
            // Any character that is not a letter or digit counts as special, spaces included.
            OneSpecialSymbolAndOneDigitRuleIsSatisfied = password.Any(char.IsDigit) && password.Any(c => !char.IsLetterOrDigit(c));
        }

        private async Task CreateAccountAsync()
        {
            // Whitespace-only usernames count as missing.
            UsernameHasAnError = string.IsNullOrWhiteSpace(UsernameValue);
            UsernameErrorText = UsernameHasAnError ? Covi.Resources.Localization.Validation_Required_Text : null;
            // Uses the flags kept current by CheckPasswordRules rather than re-checking
            // PasswordValue here.
            PasswordHasAnError = !(MinLengthRuleIsSatisfied && OneUpperCaseRuleIsSatisfied && OneLowerCaseRuleIsSatisfied && OneSpecialSymbolAndOneDigitRuleIsSatisfied);
            // A rule failure also marks the confirm field, so both fields show an error; the
            // mismatch check compares exact strings.
            ConfirmPasswordHasAnError = PasswordHasAnError || PasswordConfirmValue != PasswordValue;
            // One message covers both password fields, and rule failures take priority over a
            // mismatch.
            ErrorText = PasswordHasAnError
                ? Localization.CreateProfile_Password_Rules_Text
                : ConfirmPasswordHasAnError ? Localization.CreateProfile_Password_Mismatch_Text : null;
            // PasswordHasAnError implies ConfirmPasswordHasAnError, so this check catches every
            // failure.
            if (UsernameHasAnError || ConfirmPasswordHasAnError)
            {
                return;
            }

            IsBusy = true;
            try
            {
                // The username is trimmed; the password is sent as typed.
                await _accountService.RegisterAsync(UsernameValue.Trim(), PasswordValue);
                // The leading "/" makes the navigation absolute, replacing the stack so back does
                // not return to this form.
                await _navigationService.NavigateAsync("/" + nameof(MainPage));
            }
            catch (PlatformException e)
            {
                // The server's message is shown under the username field; other exception types
                // are not caught here and reach the command.
                UsernameHasAnError = true;
                UsernameErrorText = e.Message;
            }
            finally
            {
                // Cleared after success, after a handled failure and after an unhandled exception
                // alike.
                IsBusy = false;
            }
        }
    }
}
