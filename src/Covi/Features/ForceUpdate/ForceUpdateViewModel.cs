using System.Reactive;
using Covi.Services.Http;
using Prism.Navigation;
using ReactiveUI;
using Xamarin.Essentials;

namespace Covi.Features.ForceUpdate
{
    public class ForceUpdateViewModel : ReactiveObject, IInitialize
    {
        private ErrorResponse _error = new ErrorResponse();

        public ForceUpdateViewModel()
        {
            ButtonCommand = ReactiveCommand.CreateFromTask(() => Launcher.OpenAsync(_error.StoreLink));
        }

        public string Description => _error.Message;

        public ReactiveCommand<Unit, Unit> ButtonCommand { get; }

        public void Initialize(INavigationParameters parameters)
        {
            _error = parameters.GetValue<ErrorResponse>(nameof(ErrorResponse));
            this.RaisePropertyChanged(nameof(Description));
        }
    }
}
