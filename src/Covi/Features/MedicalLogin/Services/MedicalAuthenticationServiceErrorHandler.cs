using System;
using Covi.Features.MedicalLogin.Resources;
using Covi.Services.Http;

namespace Covi.Features.MedicalLogin.Services
{
    public class MedicalAuthenticationServiceErrorHandler : IMedicalAuthenticationServiceErrorHandler
    {
        public string GetErrorMessage(Exception exception)
        {
            return exception is PlatformException && !string.IsNullOrEmpty(exception.Message)
                ? exception.Message
                : Localization.MedicalLogIn_Connection_Error_Text;
        }
    }
}
