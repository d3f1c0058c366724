using System;

namespace Covi.Features.MedicalLogin.Services
{
    public interface IMedicalAuthenticationServiceErrorHandler
    {
        string GetErrorMessage(Exception exception);
    }
}
