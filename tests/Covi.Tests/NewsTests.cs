using System.Text.RegularExpressions;
using Covi.Services.Http;
using Xamarin.Essentials;
using Xunit;

namespace Covi.Tests
{
    public class NewsTests
    {
        [Fact]
        public void NewsfeedListsTheServerArticlesWithTheirCount()
        {
            using var app = AppDriver.Start();
            var screen = app.Run("tap Skip", "tab News");
            Assert.Contains("6 results", screen);
            // Each card renders its source, its title and the start of its summary on consecutive
            // lines.
            Assert.Contains("Health Daily\nVaccine trials enter final phase\nThree vaccine candidates start", screen);
            Assert.Contains("Hospitals report fewer admissions", screen);
        }

        [Fact]
        public void ArticleOpensWithItsBodyAndOnlyAVideoArticleOpensItsLink()
        {
            using var app = AppDriver.Start();
            var screen = app.Run("tap Skip", "tap Vaccine trials");
            Assert.Contains("== NewsArticlePage ==", screen);
            Assert.Contains("Results are expected within months.", screen);

            // Tapping vaccine and tapping travel hit the link text inside each article, but only
            // the video article's link may reach the browser.
            app.Run("tap vaccine", "back", "tap Borders reopen", "tap travel");
            Assert.Contains("Several countries ease travel restrictions for the summer.", app.Screen);
            // Exactly one browser or launcher line across both taps shows that the travel link
            // opened nothing.
            Assert.Single(Regex.Matches(app.Output, @"\[(browser|launcher)\] "));
            Assert.Contains("[browser] https://video.example/covi/vaccine-trials", app.Output);
        }

        [Fact]
        public void SavedFilterChangesTheListAndCountAndIsKept()
        {
            using var app = AppDriver.Start();
            // Region is picked in its own dialog and applied, then Save sends the filter to the
            // list; the Asia filter leaves 2 of the 6 articles.
            var screen = app.Run("tap Skip", "tap Filter", "tap Region", "tap Asia", "tap Apply", "tap Save");
            Assert.Contains("2 results", screen);
            Assert.Contains("Contact tracing apps compared", screen);
            Assert.DoesNotContain("Borders reopen", screen);
            // Restart reuses the phone data, so the saved filter and its count survive it.
            Assert.Contains("2 results", app.Restart());
        }

        [Fact]
        public void SingleSelectKeepsOneOptionAndMultiSelectKeepsSeveral()
        {
            using var app = AppDriver.Start();
            var screen = app.Run("tap Skip", "tap Filter", "tap Region", "tap Europe", "tap Asia");
            // Region is single-select: after tapping Europe and then Asia, only one (•) mark
            // remains, and it is under Asia.
            Assert.Single(Regex.Matches(screen, @"\(•\)"));
            Assert.Contains("*Asia\n(•)", screen);

            // Topics is multi-select and starts with all four topics chosen, so toggling Health
            // off, Science off and Health on again leaves Health, Society and Travel.
            app.Run("tap Apply", "tap Topics", "toggle Health", "toggle Science", "toggle Health", "tap Apply");
            Assert.Contains("*Region\nAsia\n*Topics\nHealth, Society, Travel\n", app.Screen);
        }

        [Fact]
        public void DialogResetAndCloseDiscardAndResetAllRestoresDefaults()
        {
            using var app = AppDriver.Start();
            // Asia is saved first, so the Reset in the Region dialog is seen to go back to the
            // default World, not to the saved Asia.
            app.Run("tap Skip", "tap Filter", "tap Region", "tap Asia", "tap Apply", "tap Save", "tap Filter", "tap Region", "tap Europe", "tap Reset");
            Assert.Contains("*World\n(•)", app.Screen);

            // Americas is chosen and then the dialog is closed with its icon, which drops the
            // choice, so Region stays Asia; toggling only Health off leaves Science, Society and
            // Travel.
            app.Run("tap Americas", "tap close_icon", "tap Topics", "toggle Health", "tap Apply");
            Assert.Contains("*Region\nAsia\n*Topics\nScience, Society, Travel\n", app.Screen);

            // Reset all restores both defaults on the filter page, and Save then brings back all 6
            // results.
            var screen = app.Run("tap Reset all");
            Assert.Contains("*Region\nWorld\n*Topics\nHealth, Science, Society, Travel\n", screen);
            Assert.Contains("6 results", app.Run("tap Save"));
        }

        [Fact]
        public void UnreachableServerShowsRetryThatReloadsNewsAndArticle()
        {
            using var app = AppDriver.Start();
            app.Run("tap Skip");
            // The working address is kept so it can be put back after each forced failure.
            var address = Preferences.Get(PlatformClient.ServerAddressKey, null);
            Preferences.Set(PlatformClient.ServerAddressKey, "http://127.0.0.1:1/");
            // Restart makes the news load again against the unreachable address, which gives the
            // error text and a Retry button.
            Assert.Contains("Could not load the news.\n[button Retry]", app.Restart());
            Preferences.Set(PlatformClient.ServerAddressKey, address);
            // Retry uses the restored address, so the list loads without another restart.
            Assert.Contains("6 results", app.Run("tap Retry"));

            Preferences.Set(PlatformClient.ServerAddressKey, "http://127.0.0.1:1/");
            // The list is already on screen, so only the article load meets the bad address.
            Assert.Contains("Could not load the article.\n[button Retry]", app.Run("tap Borders reopen"));
            Preferences.Set(PlatformClient.ServerAddressKey, address);
            Assert.Contains("ease travel restrictions for the summer.", app.Run("tap Retry"));
        }
    }
}
