/*
 * Checks the profile of an anonymous user and the medical flow in which a doctor, signed in with a
 * health security id, issues a status code that another user then applies. The code is read from
 * the screen with a regular expression and typed in by the second user, and share and launcher
 * results are read from the printed output. One test covers both roles: after the doctor part it
 * deletes the account and skips to a new anonymous user on the same phone.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace Covi.Tests
{
    public class ProfileMedicalTests
    {
        [Fact]
        public void ProfileShowsNameStatusAdviceAndMoreInfoLink()
        {
            using var app = AppDriver.Start();
            var screen = app.Run("tap Skip", "tab Profile");
            Assert.Contains("Anonymous user\n", screen);
            Assert.Contains("Healthy\n", screen);
            Assert.Contains("Keep washing your hands", screen);
            // A healthy user has no countdown, so the days-left line must be absent.
            Assert.DoesNotContain("days left", screen);

            app.Run("tap More info");
            Assert.Contains("[launcher] https://health.example/covi/healthy", app.Output);
        }

        [Fact]
        public void DoctorIssuesCodeThatAnotherUserAppliesOnce()
        {
            using var app = AppDriver.Start();
            Assert.Contains("This field is required", app.Run("tap Skip", "tab Menu", "tap Medical", "tap Sign in"));
            // The test depends on the server knowing HS-1001 and not HS-9999.
            Assert.Contains("Unknown health security id", app.Run("type Health HS-9999", "tap Sign in"));
            Assert.Contains("Choose the patient's health status", app.Run("type Health HS-1001", "tap Sign in"));

            // Creating a code before a status is chosen gives a prompt instead of a code.
            Assert.Contains("Please choose a status first", app.Run("tap Create code"));
            // The regex captures the word after Code; an empty group means the line was not found.
            var code = Regex.Match(app.Run("tap Infected", "tap Create code"), @"Code (\w+) for status Infected").Groups[1].Value;
            Assert.NotEmpty(code);
            app.Run("tap Share code");
            Assert.Contains("[share] " + code, app.Output);

            // The medical role lasts across starts; a new user has none, and their profile tab is shown before the code.
            app.Restart();
            // After the restart the Create code button shows at once, so the doctor is still
            // signed in without a new sign-in.
            Assert.Contains("[button Create code]", app.Run("tab Menu", "tap Medical"));
            app.Run("back", "tap Delete account", "tap Delete", "tap Skip", "tab Profile", "tab Menu", "tap Medical");
            Assert.Contains("[button Sign in]", app.Screen);

            Assert.Contains("This field is required", app.Run("back", "tap Apply code", "tap Apply"));
            Assert.Contains("This code is not valid", app.Run("type Code WRONG123", "tap Apply"));
            Assert.Contains("== Menu ==", app.Run("type Code " + code, "tap Apply"));
            var profile = app.Run("tab Profile");
            Assert.Contains("Infected\n", profile);
            // Applying the Infected code sets the profile's status, a 10-day countdown and the
            // matching advice.
            Assert.Contains("10 days left", profile);
            Assert.Contains("Stay isolated at home", profile);

            // The same code is refused a second time, so each code can be applied only once.
            Assert.Contains("This code is not valid", app.Run("tab Menu", "tap Apply code", "type Code " + code, "tap Apply"));
        }
    }
}
