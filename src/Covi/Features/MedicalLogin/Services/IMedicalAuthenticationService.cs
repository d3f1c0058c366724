using System.Threading.Tasks;

namespace Covi.Features.MedicalLogin.Services
{
    public interface IMedicalAuthenticationService
    {
        Task<bool> IsMedicalUserAsync();

        Task AuthenticateAsync(string healthSecurityId);
    }
}
