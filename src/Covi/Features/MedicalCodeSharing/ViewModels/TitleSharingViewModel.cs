using Covi.Features.MedicalChangeStatus;
using Covi.Features.MedicalCodeSharing.Resources;
using ReactiveUI;

namespace Covi.Features.MedicalCodeSharing.ViewModels
{
    public class TitleSharingViewModel : ReactiveObject
    {
        public TitleSharingViewModel(MedicalCodeService codeService)
        {
            var code = codeService.LastIssuedCode;
            Status = code == null ? string.Empty : string.Format(Localization.MedicalCodeSharing_Status_Text, code.Code, code.StatusName);
        }

        public string Status { get; }
    }
}
