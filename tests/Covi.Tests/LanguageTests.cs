/*
 * Checks the first start: with no saved language the app opens the language choice, the chosen
 * language is applied to the welcome page, and a restart on the same data keeps it.
 */
using Xunit;

namespace Covi.Tests
{
    public class LanguageTests
    {
        [Fact]
        public void FirstStartAsksForTheLanguageAndShowsWelcomeInIt()
        {
            // Passing null skips AppDriver's language save, so the phone data holds no language
            // yet.
            using var app = AppDriver.Start(language: null);
            Assert.Contains("== ChangeLanguagePage ==", app.Screen);
            Assert.Contains("English", app.Screen);

            app.Run("tap Deutsch", "tap Confirm");
            Assert.Contains("== WelcomePage ==", app.Screen);
            Assert.Contains("[button Konto erstellen]", app.Screen);

            // A later start keeps the language and skips the choice.
            app.Restart();
            Assert.Contains("[button Überspringen]", app.Screen);
        }
    }
}
