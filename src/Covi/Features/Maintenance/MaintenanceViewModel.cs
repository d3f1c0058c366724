using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Maintenance
{
    public class MaintenanceViewModel : ReactiveObject, IInitialize
    {
        private string _description;

        public string Description
        {
            get => _description;
            private set => this.RaiseAndSetIfChanged(ref _description, value);
        }

        public void Initialize(INavigationParameters parameters)
        {
            Description = parameters.GetValue<ErrorResponse>(nameof(ErrorResponse)).Message;
        }
    }
}
