/*
 * Checks rumours and polls, which need a real account, and the chat web page with its message
 * channel to the app. SignUp is the command sequence from the account information page through the
 * profile form, run after a test taps Create account. The chat tests send JSON lines into the web
 * view with web, then read what the app posts back, and what it opens, from the printed output.
 * The last test moves the server address to a free port to force a load failure, and later starts
 * a second server there.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Covi.Services.Http;
using Xamarin.Essentials;
using Xunit;

namespace Covi.Tests
{
    public class RumoursPollsChatTests
    {
        /// <summary>
        /// Starts on the account information page that Create account opens from a restricted tab.
        /// </summary>
        private static readonly string[] SignUp = { "tap Continue", "type Username ann", "type Password Secret#123", "type Confirm Secret#123", "tap Next" };

        [Fact]
        public void RumoursAreRestrictedUntilAnAccountIsCreatedThenListed()
        {
            using var app = AppDriver.Start();
            app.Run("tap Skip", "tab Rumours");
            // An anonymous user gets the restriction text and none of the rumour list.
            Assert.Contains("Create an account or log in to read and discuss rumours", app.Screen);
            Assert.DoesNotContain("5G spreads the virus", app.Screen);

            // From the restriction, Create account opens the account information page rather than
            // the form itself.
            Assert.Contains("== AccountInformationPage ==", app.Run("tap Create account"));
            app.Run(SignUp);
            app.Run("tab Rumours");
            Assert.Contains("5G spreads the virus", app.Screen);
            Assert.Contains("False. Properly worn masks do not lower oxygen levels in healthy people.", app.Screen);
            // Once the user has signed up, the list with each verdict replaces the restriction and
            // its button.
            Assert.DoesNotContain("[button Create account]", app.Screen);
        }

        [Fact]
        public void PollsAreRestrictedForAnonymousThenShowThePollsPage()
        {
            using var app = AppDriver.Start();
            app.Run("tap Skip", "tab Polls");
            Assert.Contains("Create an account or log in to take part in polls", app.Screen);
            Assert.DoesNotContain("[web", app.Screen);
            // Log in and then Continue reach the log-in page, so two backs return to the
            // restriction before Create account.
            Assert.Contains("== UserLogInPage ==", app.Run("tap Log in", "tap Continue"));

            app.Run("back", "back", "tap Create account");
            app.Run(SignUp);
            app.Run("tab Polls");
            // After sign-up the tab holds a web view of the server's polls page instead of the
            // restriction.
            Assert.Contains($"[web {app.Server.Urls.First()}/pages/polls]", app.Screen);
            Assert.DoesNotContain("take part in polls", app.Screen);
        }

        [Fact]
        public void ChatGetsTheTokenShowsInputSendsMessagesAndOpensOutsideLinksOutside()
        {
            using var app = AppDriver.Start();
            var chat = app.Server.Urls.First() + "/pages/chat";
            app.Run("tap Skip", "tab Chat");
            Assert.Contains($"[web {chat}]", app.Screen);
            // On load the app posts an apiReady message to the page with a 64-character upper-case
            // hex token and the language; the \W+ parts skip the JSON punctuation between them.
            Assert.Matches(@"apiReady\W+token\W+[0-9A-F]{64}\W+language\W+en", app.Output);
            Assert.DoesNotContain("[entry \"Type a message\"]", app.Screen);

            // The message input stays hidden until the page asks for it with showInput.
            Assert.Contains("[entry \"Type a message\"]", app.Run("web {\"type\":\"showInput\"}"));
            app.Run("type Type a message hello there", "tap send_icon");
            // The sent text reaches the page as a message object printed inside a string, hence
            // the escaped quotes, and it is not added to the native screen.
            Assert.Contains("{\\\"type\\\":\\\"message\\\",\\\"text\\\":\\\"hello there\\\"}", app.Output);
            Assert.DoesNotContain("hello there", app.Screen);

            // openLink with an outside address goes to the launcher, but openLink with the chat
            // page's own address must not.
            app.Run("web {\"type\":\"openLink\",\"url\":\"https://www.who.int/health\"}", $"web {{\"type\":\"openLink\",\"url\":\"{chat}\"}}");
            Assert.Contains("[launcher] https://www.who.int/health", app.Output);
            Assert.DoesNotContain("[launcher] " + chat, app.Output);
        }

        [Fact]
        public void ChannelIgnoresMalformedAndUnknownMessages()
        {
            using var app = AppDriver.Start();
            app.Run("tap Skip", "tab Chat", "web {\"type\":\"showInput\"}");
            // The lines are not JSON, an array, a numeric type, null, an unknown type and openLink
            // without url; none may crash the app, hide the input or launch anything.
            var screen = app.Run("web not json", "web [1]", "web {\"type\":5}", "web null", "web {\"type\":\"dance\"}", "web {\"type\":\"openLink\"}");
            Assert.DoesNotContain("[crash]", screen);
            Assert.Contains("[entry \"Type a message\"]", screen);
            Assert.DoesNotContain("[launcher]", app.Output);
            // hideInput still works after all of those, which shows that the channel kept
            // listening.
            Assert.DoesNotContain("[entry \"Type a message\"]", app.Run("web {\"type\":\"hideInput\"}"));
        }

        [Fact]
        public void ChatLoadFailureShowsErrorAndRetryLoadsAgain()
        {
            using var app = AppDriver.Start();
            // Listening on port 0 makes the system pick a free port, which is read back and then
            // released so that nothing answers there.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            var address = $"http://127.0.0.1:{((IPEndPoint)free.LocalEndpoint).Port}";
            free.Stop();
            app.Run("tap Skip");
            // The address is moved after Skip, so sign-in used the real server and only the chat
            // load fails.
            Preferences.Set(PlatformClient.ServerAddressKey, address + "/");
            app.Run("tab Chat");
            Assert.Contains("Something went wrong", app.Screen);
            Assert.Contains("Retry", app.Screen);
            Assert.DoesNotContain("apiReady", app.Output);

            // The chat keeps the address it opened with, so a server comes up there before Retry.
            var back = PlatformServer.Server.Create(new[] { "--urls", address });
            // Started through Task.Run and waited on, as AppDriver does with its server, so the
            // start runs outside the synchronization context the phone put on the test thread.
            Task.Run(() => back.StartAsync()).Wait();
            app.Run("tap Retry");
            // The extra server stops once the Retry screen is rendered; the asserts below read
            // what was captured by then.
            Task.Run(() => back.StopAsync()).Wait();
            Assert.DoesNotContain("Something went wrong", app.Screen);
            Assert.Contains("apiReady", app.Output);
        }
    }
}
