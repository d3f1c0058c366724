/*
 * Every request goes through SendAsync. It adds the app version header, adds the stored account's
 * bearer token when an account exists, and adds a JSON body when one is given. Successful answers
 * are deserialized with web JSON defaults, and empty bodies give default(T). Refusals are parsed
 * as ErrorResponse. A 401, 426 or 503 resets navigation to its page, passing the error, and then
 * throws OperationCanceledException; any other refusal throws PlatformException.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using Covi.Features.ExpiredToken;
using Covi.Features.ForceUpdate;
using Covi.Features.Maintenance;
using Prism.Navigation;
using Xamarin.Essentials;

namespace Covi.Services.Http
{
    /// <summary>
    /// The app's client for the platform API. Unauthorised, too-old-app and maintenance answers
    /// lead to their pages; any other refusal is thrown as a <see cref="PlatformException"/>.
    /// </summary>
    public class PlatformClient
    {
        public const string ServerAddressKey = "server_address";
        public const string DefaultServerAddress = "http://127.0.0.1:5080/";

        /// <summary>
        /// One HttpClient shared by all instances and reused for every request.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();
        /// <summary>
        /// Web defaults mean camelCase property names on write and case-insensitive matching on
        /// read.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        private readonly AccountStorage _accountStorage;
        private readonly INavigationService _navigationService;

        public PlatformClient(AccountStorage accountStorage, INavigationService navigationService)
        {
            _accountStorage = accountStorage;
            _navigationService = navigationService;
        }

        /// <summary>
        /// Read on each request, so a changed preference redirects later calls. Paths are appended
        /// directly, so the address must end with '/'.
        /// </summary>
        public static string ServerAddress => Preferences.Get(ServerAddressKey, DefaultServerAddress);

        public Task<T> GetAsync<T>(string path) => SendAsync<T>(HttpMethod.Get, path, null);

        public Task<T> PostAsync<T>(string path, object body = null) => SendAsync<T>(HttpMethod.Post, path, body);

        /// <summary>
        /// The answer body is deserialized as object and discarded.
        /// </summary>
        public Task DeleteAsync(string path) => SendAsync<object>(HttpMethod.Delete, path, null);

        private async Task<T> SendAsync<T>(HttpMethod method, string path, object body)
        {
            var request = new HttpRequestMessage(method, ServerAddress + path);
            request.Headers.Add("X-App-Version", AppInfo.VersionString);
            var account = await _accountStorage.GetAsync();
            if (account != null)
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", account.Token);
            }

            if (body != null)
            {
                request.Content = new StringContent(JsonSerializer.Serialize(body, JsonOptions), Encoding.UTF8, "application/json");
            }

            var response = await Http.SendAsync(request);
            // Read before the status check, because both branches need the body.
            var content = await response.Content.ReadAsStringAsync();
            if (response.IsSuccessStatusCode)
            {
                // An empty success body, such as a 204 answer, gives null or default(T) instead of
                // a parse error.
                return string.IsNullOrEmpty(content) ? default : JsonSerializer.Deserialize<T>(content, JsonOptions);
            }

            // An empty refusal body yields an ErrorResponse with a null Message.
            var error = string.IsNullOrEmpty(content) ? new ErrorResponse() : JsonSerializer.Deserialize<ErrorResponse>(content, JsonOptions);
            // Example: a 426 answer opens ForceUpdatePage, while a 400 answer maps to null and is
            // thrown below.
            var page = response.StatusCode == HttpStatusCode.Unauthorized ? nameof(ExpiredTokenPage)
                : response.StatusCode == HttpStatusCode.UpgradeRequired ? nameof(ForceUpdatePage)
                : response.StatusCode == HttpStatusCode.ServiceUnavailable ? nameof(MaintenancePage)
                : null;
            if (page == null)
            {
                throw new PlatformException(error.Message);
            }

            // The page shown tells the user; the call that led there ends without another message.
            await _navigationService.NavigateAsync("/" + page, new NavigationParameters { { nameof(ErrorResponse), error } });
            throw new OperationCanceledException(error.Message);
        }
    }
}
