/*
 * Lets the user enter a code and submit it to the platform API. ApplyCodeCommand first checks that
 * the code is not blank, then posts it while the page is busy; on success it goes back, and on an
 * API or network failure it shows the error message under the field.
 */
using System;
using System.Net.Http;
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.Shared;
using Covi.Resources;
using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.ApplyCode
{
    public class ApplyCodeViewModel : PageViewModelBase
    {
        private readonly PlatformClient _client;
        private readonly INavigationService _navigationService;
        private string _codeValue;
        private string _codeValueErrorText;

        public ApplyCodeViewModel(PlatformClient client, INavigationService navigationService)
        {
            _client = client;
            _navigationService = navigationService;
            ApplyCodeCommand = ReactiveCommand.CreateFromTask(ApplyCodeAsync);
        }

        public string CodeValue
        {
            get => _codeValue;
            set => this.RaiseAndSetIfChanged(ref _codeValue, value);
        }

        public string CodeValueErrorText
        {
            get => _codeValueErrorText;
            // Also raises HasCodeValueErrorMessage, because that property is computed from this
            // one and would not refresh on its own.
            private set
            {
                this.RaiseAndSetIfChanged(ref _codeValueErrorText, value);
                this.RaisePropertyChanged(nameof(HasCodeValueErrorMessage));
            }
        }

        public bool HasCodeValueErrorMessage => !string.IsNullOrEmpty(CodeValueErrorText);

        public ReactiveCommand<Unit, Unit> ApplyCodeCommand { get; }

        private async Task ApplyCodeAsync()
        {
            // Assigning null clears a previous error, so a corrected entry hides the old message
            // before it is sent.
            CodeValueErrorText = string.IsNullOrWhiteSpace(CodeValue) ? Localization.Validation_Required_Text : null;
            if (HasCodeValueErrorMessage)
            {
                return;
            }

            IsBusy = true;
            try
            {
                // The code is trimmed and upper-cased, so " ab12 " is sent as "AB12"; the response
                // body is not used.
                await _client.PostAsync<object>("api/codes/apply", new { code = CodeValue.Trim().ToUpperInvariant() });
                // Navigates back only once the post has succeeded.
                await _navigationService.GoBackAsync();
            }
            catch (Exception e) when (e is PlatformException || e is HttpRequestException)
            {
                // Any other exception type escapes this catch and leaves through the command's
                // ThrownExceptions, which reach RxApp.DefaultExceptionHandler if nothing observes
                // them.
                CodeValueErrorText = e.Message;
            }
            finally
            {
                // Runs even when an exception escapes the catch, so the busy state never stays on.
                IsBusy = false;
            }
        }
    }
}
