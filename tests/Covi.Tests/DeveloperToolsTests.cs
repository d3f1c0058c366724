using Xunit;

namespace Covi.Tests
{
    public class DeveloperToolsTests
    {
        [Fact]
        public void ContactsAreAddedListedAndCleanedAndBluetoothRestarts()
        {
            using var app = AppDriver.Start();
            app.Run("tap Skip", "tab Debug");
            Assert.Matches("Device Id:\n\\[entry \"\"\\] [0-9a-f]{32}", app.Screen);

            // The regex expects each listed id to be followed by a date and time line.
            app.Run("type Add contact device id: first", "tap Add contact", "tap Add contact", "type Add contact device id: second", "tap Add contact", "tap Refresh");
            Assert.Matches("first\n\\d{4}-\\d\\d-\\d\\d [\\d:]{8}\nsecond", app.Screen);

            Assert.DoesNotContain("first", app.Run("tap Clean database", "tap Refresh"));
            app.Run("tap Restart bluetooth");
            Assert.Contains("[bluetooth] radio on", app.Output);
        }
    }
}
