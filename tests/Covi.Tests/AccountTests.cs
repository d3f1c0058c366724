/*
 * Drives account creation, log-in, anonymous sign-in, account deletion and session expiry through
 * the app on the console phone against an in-process server, each test on its own fresh data
 * folder. Each test starts through AppDriver, sends typed command lines such as tap, type, tab and
 * back, and asserts on the rendered screen text that the last line returned. Accounts that the UI
 * must find already taken are made by posting straight to the server. Server behaviour is changed
 * per test by the server arguments passed to Start, or by rewriting the stored server address
 * while the app runs.
 */
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading;
using Covi.Services.Http;
using Xamarin.Essentials;
using Xunit;

namespace Covi.Tests
{
    public class AccountTests
    {
        [Fact]
        public void CreateAccountRefusesATakenNameThenRegistersAndOpensTheTabs()
        {
            using var app = AppDriver.Start();
            // Registers ann on the server directly, so the later attempt with that name through
            // the form gets the taken error while bob goes through.
            Register(app, "ann");
            // With every field empty, Next must give both the required-field message and the
            // password-requirement message.
            app.Run("tap Create account", "tap Next");
            Assert.Contains("This field is required", app.Screen);
            Assert.Contains("The password does not meet the requirements", app.Screen);

            app.Run("type Username ann", "type Password Secret#123", "type Confirm password Secret#123", "tap Next");
            Assert.Contains("This user name is already taken", app.Screen);

            app.Run("type Username bob", "tap Next");
            // A successful registration lands on the tab page, with News as the tab shown in
            // brackets.
            Assert.Contains("tabs: [News] Profile Rumours Chat Polls Menu Debug", app.Screen);
            // Back from the tab page must not return to the account form, so the tab row is still
            // rendered.
            Assert.Contains("tabs:", app.Run("back"));
        }

        [Fact]
        public void PasswordRulesTickLiveAndAMismatchedConfirmSendsNothing()
        {
            using var app = AppDriver.Start();
            app.Run("tap Create account", "type Username ann");
            // Ticks counts the ✓ marks; the count goes from 1 to 3 to 4 as each typed password
            // meets more of the listed rules.
            Assert.Equal(1, Ticks(app.Run("type Password abc")));
            Assert.Equal(3, Ticks(app.Run("type Password Abcdefgh")));
            Assert.Equal(4, Ticks(app.Run("type Password Abcdef1!")));

            // A confirmation that differs only in its last character gives the mismatch message,
            // and the form stays open.
            app.Run("type Confirm password Abcdef1?", "tap Next");
            Assert.Contains("Passwords do not match", app.Screen);
            Assert.Contains("== CreateProfilePage ==", app.Screen);
        }

        [Fact]
        public void LogInChecksTheFieldsThenTheServerAnswer()
        {
            using var app = AppDriver.Start();
            Register(app, "ann");
            app.Run("tap I have an account", "tap Log in");
            // Splitting on the message gives one more piece than it has occurrences; both empty
            // fields must report it, so 3 pieces minus 1 gives 2.
            Assert.Equal(2, app.Screen.Split("This field is required").Length - 1);

            app.Run("type User ann", "type Pass Wrong#123", "tap Log in");
            Assert.Contains("Wrong user name or password", app.Screen);

            Assert.Contains("tabs:", app.Run("type Pass Secret#123", "tap Log in"));
        }

        [Fact]
        public void SkipSignsInAnonymouslyAndAFailureReachesTheUserAsAnAlert()
        {
            using var app = AppDriver.Start();
            // With the stored address pointing where the test expects no server, the failed
            // request after Skip must reach the user as an alert.
            Preferences.Set(PlatformClient.ServerAddressKey, "http://127.0.0.1:9/");
            Assert.Contains("[alert]", app.Run("tap Skip"));

            // The address is restored while the app runs, with the slash added as AppDriver does,
            // so the next Skip, after OK closes the alert, reaches the real server and signs in
            // anonymously.
            Preferences.Set(PlatformClient.ServerAddressKey, app.Server.Urls.First() + "/");
            app.Run("tap OK", "tap Skip", "tab Profile");
            Assert.Contains("Anonymous user", app.Screen);
        }

        [Fact]
        public void MenuItemsOpenTheirPagesAndMedicalGoesThroughTheMediator()
        {
            using var app = AppDriver.Start();
            // Medical and Apply code are both reached from the Menu tab, and back returns to the
            // menu between them.
            app.Run("tap Skip", "tab Menu");
            Assert.Contains("Delete account", app.Screen);
            Assert.Contains("== MedicalPage ==", app.Run("tap Medical"));
            Assert.Contains("== ApplyCodePage ==", app.Run("back", "tap Apply code"));
        }

        [Fact]
        public void DeleteAccountClearsTheStoredAccountAndReturnsToWelcome()
        {
            using var app = AppDriver.Start();
            // The second Delete tap confirms the deletion that the menu item asked for.
            app.Run("tap Skip", "tab Menu", "tap Delete account", "tap Delete");
            Assert.Contains("== WelcomePage ==", app.Screen);
            // Restart reuses the same phone data, so Welcome after a restart shows that the stored
            // account itself was removed.
            Assert.Contains("== WelcomePage ==", app.Restart());
        }

        [Fact]
        public void AnExpiredTokenLeadsToTheExpiredPageAndBackToSignIn()
        {
            // The server's tokens last one second here, and the 1.5 second sleep lets the
            // anonymous token expire before the Profile tab is opened.
            using var app = AppDriver.Start("en", "--TokenLifetimeSeconds", "1");
            app.Run("tap Skip");
            Thread.Sleep(1500);
            app.Run("tab Profile");
            Assert.Contains("Your session has expired", app.Screen);
            Assert.Contains("== WelcomePage ==", app.Run("tap Sign in"));
        }

        private static void Register(AppDriver app, string userName)
        {
            using var http = new HttpClient();
            http.DefaultRequestHeaders.Add("X-App-Version", "1.0.0");
            // Posts the account straight to the server's register endpoint with an app version
            // header, blocking on Result; a non-success status fails the test at once.
            http.PostAsJsonAsync(app.Server.Urls.First() + "/api/accounts/register", new { userName, password = "Secret#123" }).Result.EnsureSuccessStatusCode();
        }

        /// <summary>
        /// Splitting on ✓ gives one piece more than there are marks, so a screen with no mark gives
        /// 0.
        /// </summary>
        private static int Ticks(string screen) => screen.Split('✓').Length - 1;
    }
}
