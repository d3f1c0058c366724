using System.Collections.Generic;
using System.Threading.Tasks;
using Covi.Services;
using Covi.Services.Http;

namespace Covi.Features.MedicalLogin.Services
{
    public class MedicalAuthenticationService : IMedicalAuthenticationService
    {
        public const string MedicalRole = "medical";

        private readonly PlatformClient _client;
        private readonly AccountStorage _storage;

        public MedicalAuthenticationService(PlatformClient client, AccountStorage storage)
        {
            _client = client;
            _storage = storage;
        }

        public async Task<bool> IsMedicalUserAsync()
        {
            var account = await _storage.GetAsync();
            return account?.Roles?.Contains(MedicalRole) == true;
        }

        public async Task AuthenticateAsync(string healthSecurityId)
        {
            var answer = await _client.PostAsync<RolesResponse>("api/medical/register", new { healthSecurityId });
            var account = await _storage.GetAsync();
            account.Roles = answer.Roles;
            await _storage.SaveAsync(account);
        }

        private class RolesResponse
        {
            public List<string> Roles { get; set; }
        }
    }
}
