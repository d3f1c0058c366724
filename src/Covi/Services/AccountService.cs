/*
 * Register, log-in and anonymous sign-in all post to their endpoint and store the returned
 * account, whose token later requests send. Deletion calls the server first and clears local
 * storage only if that call returns without throwing.
 */
using System.Threading.Tasks;
using Covi.Services.Http;

namespace Covi.Services
{
    /// <summary>
    /// Signs the user in and out through the platform API and keeps the account it answers.
    /// </summary>
    public class AccountService
    {
        private readonly PlatformClient _client;
        private readonly AccountStorage _storage;

        public AccountService(PlatformClient client, AccountStorage storage)
        {
            _client = client;
            _storage = storage;
        }

        public Task RegisterAsync(string userName, string password) => SignInAsync("api/accounts/register", new { userName, password });

        public Task LogInAsync(string userName, string password) => SignInAsync("api/accounts/login", new { userName, password });

        /// <summary>
        /// A null body means no content is sent.
        /// </summary>
        public Task SignInAnonymouslyAsync() => SignInAsync("api/accounts/anonymous", null);

        public async Task DeleteAsync()
        {
            await _client.DeleteAsync("api/accounts/me");
            // Reached only when the delete call did not throw, so a refused delete keeps the
            // stored account.
            _storage.Clear();
        }

        private async Task SignInAsync(string path, object body)
        {
            var account = await _client.PostAsync<Account>(path, body);
            // Saving under the single account key replaces any earlier account.
            await _storage.SaveAsync(account);
        }
    }
}
