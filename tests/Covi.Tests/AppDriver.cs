using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Covi.Features.ChangeLanguage;
using Covi.Services.Http;
using Microsoft.AspNetCore.Builder;
using Phone;
using PlatformServer;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Covi.Tests
{
    /// <summary>
    /// Starts the stand-in server in-process and the app on the stand-in phone, with a fresh data folder, and drives it by typed lines.
    /// </summary>
    public sealed class AppDriver : IDisposable
    {
        private readonly DirectoryInfo _data;
        private readonly StringWriter _output = new StringWriter();
        private readonly TextWriter _console = Console.Out;
        private PhoneScreen _phone;

        private AppDriver(string language, string[] serverArgs)
        {
            _data = Directory.CreateTempSubdirectory("covi-tests-");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", _data.FullName);
            Console.SetOut(_output);
            Server = PlatformServer.Server.Create(new[] { "--urls", "http://127.0.0.1:0" }.Concat(serverArgs).ToArray());
            Task.Run(() => Server.StartAsync()).GetAwaiter().GetResult();
            Preferences.Set(PlatformClient.ServerAddressKey, Server.Urls.First() + "/");
            if (language != null)
            {
                new LanguageService().SaveAndApply(language);
            }

            Restart();
        }

        public WebApplication Server { get; }

        public string Screen { get; private set; }

        /// <summary>What the phone's other stand-ins (share, launcher, bluetooth, web view) printed.</summary>
        public string Output => _output.ToString();

        public static AppDriver Start(string language = "en", params string[] serverArgs) => new AppDriver(language, serverArgs);

        public string Run(params string[] lines)
        {
            foreach (var line in lines)
            {
                Screen = _phone.Run(line);
            }

            return Screen;
        }

        /// <summary>Starts the app again on the same phone data and server.</summary>
        public string Restart()
        {
            _phone = PhoneScreen.Start(() => new App());
            return Screen = _phone.Render();
        }

        public void Dispose()
        {
            // The phone put its own synchronization context on this thread; the server stops outside it.
            Task.Run(() => Server.StopAsync()).GetAwaiter().GetResult();
            Console.SetOut(_console);
            _data.Delete(true);
        }
    }
}
