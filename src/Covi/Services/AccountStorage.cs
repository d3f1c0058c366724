/*
 * Stores the account as JSON under one secure-storage key. Reads return null when nothing is
 * stored, and Clear removes the entry.
 */
using System.Text.Json;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Covi.Services
{
    /// <summary>
    /// Keeps the signed-in account in the phone's secure storage.
    /// </summary>
    public class AccountStorage
    {
        private const string AccountKey = "account";

        public async Task<Account> GetAsync()
        {
            // ConfigureAwait(false) lets deserialization continue off the calling context.
            var json = await SecureStorage.GetAsync(AccountKey).ConfigureAwait(false);
            return string.IsNullOrEmpty(json) ? null : JsonSerializer.Deserialize<Account>(json);
        }

        public Task SaveAsync(Account account)
        {
            return SecureStorage.SetAsync(AccountKey, JsonSerializer.Serialize(account));
        }

        public void Clear()
        {
            SecureStorage.Remove(AccountKey);
        }
    }
}
