/*
 * Checks the Settings page, the About us and Privacy policy pages, and the force update and
 * maintenance pages that the server's settings bring up. Persistence is shown by Restart, which
 * keeps the phone data. Server behaviour comes from arguments passed to AppDriver.Start, and the
 * store link is read from the launcher output.
 */
using Covi.Services.Http;
using Xamarin.Essentials;
using Xunit;

namespace Covi.Tests
{
    public class SettingsInfoTests
    {
        [Fact]
        public void NotificationsSwitchKeepsItsStateAfterRestart()
        {
            using var app = AppDriver.Start();
            // Notifications start switched on, and toggling shows off at once.
            Assert.Contains("[switch on]", app.Run("tap Skip", "tab Menu", "tap Settings"));
            Assert.Contains("[switch off]", app.Run("toggle Notifications"));

            app.Restart();
            // The off state is read back after Restart, so it comes from stored data.
            Assert.Contains("[switch off]", app.Run("tab Menu", "tap Settings"));
        }

        [Fact]
        public void LanguageChangedFromSettingsReopensTheAppInIt()
        {
            using var app = AppDriver.Start();
            app.Run("tap Skip", "tab Menu", "tap Settings", "tap Language");
            Assert.Contains("== SettingsChangeLanguagePage ==", app.Screen);

            // Confirming a language from Settings reopens the app on its tabs rather than
            // returning to Settings.
            app.Run("tap Deutsch", "tap Confirm");
            Assert.Contains("[News]", app.Screen);
            var settings = app.Run("tab Menu", "tap Settings");
            // The Settings texts are then in German, which shows the new language was applied to
            // the reopened app.
            Assert.Contains("Benachrichtigungen", settings);
            Assert.Contains("App-Sprache ändern", settings);
        }

        [Fact]
        public void AboutUsAndPrivacyPolicyShowTheServersTexts()
        {
            using var app = AppDriver.Start();
            Assert.Contains("Covi helps people stay informed and protect each other during the pandemic.", app.Run("tap Skip", "tab Menu", "tap About us"));
            Assert.Contains("We keep only the data the app needs.", app.Run("back", "tap Privacy policy"));
        }

        [Fact]
        public void InfoPageLoadFailureOffersRetryThatLoadsAgain()
        {
            using var app = AppDriver.Start();
            app.Run("tap Skip", "tab Menu");
            var address = Preferences.Get(PlatformClient.ServerAddressKey, null);
            // The menu was reached with the working address, so only the info page load meets the
            // bad one.
            Preferences.Set(PlatformClient.ServerAddressKey, "http://127.0.0.1:1/");
            var failed = app.Run("tap About us");
            Assert.Contains("Could not load the About us page.", failed);
            Assert.Contains("[button Retry]", failed);
            // The failure screen must show none of the page text.
            Assert.DoesNotContain("Covi helps people", failed);

            Preferences.Set(PlatformClient.ServerAddressKey, address);
            var loaded = app.Run("tap Retry");
            Assert.Contains("Covi helps people stay informed", loaded);
            // A successful reload removes the Retry button.
            Assert.DoesNotContain("[button Retry]", loaded);
        }

        [Fact]
        public void TooOldAppShowsForceUpdateWhoseButtonOpensTheStore()
        {
            // MinAppVersion 99.0 is above the app's own version, so the app counts as too old, and
            // StoreLink sets the address that the Update button must open.
            using var app = AppDriver.Start("en", "--MinAppVersion", "99.0", "--StoreLink", "https://store.example/covi-test");
            Assert.Contains("== ForceUpdatePage ==", app.Run("tap Skip", "tap OK"));
            Assert.Contains("This version of the app is no longer supported.", app.Screen);

            app.Run("tap Update");
            Assert.Contains("[launcher] https://store.example/covi-test", app.Output);
        }

        [Fact]
        public void MaintenanceModeShowsMaintenancePageWithTheServersMessage()
        {
            // The maintenance message passed to the server must appear on the maintenance page
            // exactly as given.
            using var app = AppDriver.Start("en", "--MaintenanceMode", "true", "--MaintenanceMessage", "Back at noon");
            var screen = app.Run("tap Skip", "tap OK");
            Assert.Contains("== MaintenancePage ==", screen);
            Assert.Contains("Back at noon", screen);
        }
    }
}
