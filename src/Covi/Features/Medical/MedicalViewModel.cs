using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Covi.Features.MedicalChangeStatus;
using Covi.Features.MedicalLogin.Components.LogIn;
using Covi.Features.MedicalLogin.Services;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Medical
{
    public enum MedicalFlowStep
    {
        None,
        LogIn,
        ChangeStatus,
        CodeSharing
    }

    public class MedicalViewModel : ReactiveObject, IInitialize
    {
        private readonly IMedicalAuthenticationService _authenticationService;
        private MedicalFlowStep _step;

        public MedicalViewModel(IMedicalAuthenticationService authenticationService, MedicalLoginViewModel logIn, MedicalChangeStatusViewModel changeStatus)
        {
            _authenticationService = authenticationService;
            LogIn = logIn;
            ChangeStatus = changeStatus;
            logIn.WhenAnyValue(x => x.IsAuthenticated).Where(done => done).Subscribe(_ => ShowChangeStatus());
            changeStatus.WhenAnyValue(x => x.IssuedCode).Where(code => code != null).Subscribe(_ => Step = MedicalFlowStep.CodeSharing);
        }

        public MedicalLoginViewModel LogIn { get; }

        public MedicalChangeStatusViewModel ChangeStatus { get; }

        public MedicalFlowStep Step
        {
            get => _step;
            private set => this.RaiseAndSetIfChanged(ref _step, value);
        }

        public void Initialize(INavigationParameters parameters)
        {
            _ = StartAsync();
        }

        private async Task StartAsync()
        {
            if (await _authenticationService.IsMedicalUserAsync())
            {
                ShowChangeStatus();
            }
            else
            {
                Step = MedicalFlowStep.LogIn;
            }
        }

        private void ShowChangeStatus()
        {
            Step = MedicalFlowStep.ChangeStatus;
            _ = ChangeStatus.LoadAsync();
        }
    }
}
