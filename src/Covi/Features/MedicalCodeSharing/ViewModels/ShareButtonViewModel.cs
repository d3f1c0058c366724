using System.Reactive;
using Covi.Features.MedicalChangeStatus;
using ReactiveUI;
using Xamarin.Essentials;

namespace Covi.Features.MedicalCodeSharing.ViewModels
{
    public class ShareButtonViewModel : ReactiveObject
    {
        public ShareButtonViewModel(MedicalCodeService codeService)
        {
            ShareCodeCommand = ReactiveCommand.CreateFromTask(() => Share.RequestAsync(codeService.LastIssuedCode.Code));
        }

        public ReactiveCommand<Unit, Unit> ShareCodeCommand { get; }
    }
}
