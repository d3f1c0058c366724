using System;
using System.Net.Http;
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.MedicalLogin.Services;
using Covi.Features.Shared;
using Covi.Resources;
using Covi.Services.Http;
using ReactiveUI;

namespace Covi.Features.MedicalLogin.Components.LogIn
{
    public class MedicalLoginViewModel : PageViewModelBase
    {
        private readonly IMedicalAuthenticationService _authenticationService;
        private readonly IMedicalAuthenticationServiceErrorHandler _errorHandler;
        private string _medicalId;
        private string _medicalIdErrorText;
        private bool _isAuthenticated;

        public MedicalLoginViewModel(IMedicalAuthenticationService authenticationService, IMedicalAuthenticationServiceErrorHandler errorHandler)
        {
            _authenticationService = authenticationService;
            _errorHandler = errorHandler;
            MedicalEnterIdCommand = ReactiveCommand.CreateFromTask(EnterIdAsync);
        }

        public string MedicalId
        {
            get => _medicalId;
            set => this.RaiseAndSetIfChanged(ref _medicalId, value);
        }

        public string MedicalIdErrorText
        {
            get => _medicalIdErrorText;
            private set
            {
                this.RaiseAndSetIfChanged(ref _medicalIdErrorText, value);
                this.RaisePropertyChanged(nameof(HasMedicalIdErrorMessage));
            }
        }

        public bool HasMedicalIdErrorMessage => !string.IsNullOrEmpty(MedicalIdErrorText);

        public bool IsAuthenticated
        {
            get => _isAuthenticated;
            private set => this.RaiseAndSetIfChanged(ref _isAuthenticated, value);
        }

        public ReactiveCommand<Unit, Unit> MedicalEnterIdCommand { get; }

        private async Task EnterIdAsync()
        {
            MedicalIdErrorText = string.IsNullOrWhiteSpace(MedicalId) ? Localization.Validation_Required_Text : null;
            if (HasMedicalIdErrorMessage)
            {
                return;
            }

            IsBusy = true;
            try
            {
                await _authenticationService.AuthenticateAsync(MedicalId.Trim());
                IsAuthenticated = true;
            }
            catch (Exception e) when (e is PlatformException || e is HttpRequestException)
            {
                MedicalIdErrorText = _errorHandler.GetErrorMessage(e);
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
