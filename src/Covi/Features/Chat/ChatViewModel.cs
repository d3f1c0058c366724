/*
 * Hosts the chat web page and talks to it through an InteractionChannel that the view attaches.
 * Load sets the page address and shows the busy state; when the page reports that it is ready, the
 * busy state ends and the account token and saved language are sent to it. The page can ask for
 * the input to be shown or hidden, open links or report an error, and an error shows an
 * InfoViewModel whose retry calls Load again. Typed text is sent only after a channel has been
 * attached.
 */
using System.Reactive;
using System.Threading.Tasks;
using Covi.Features.ChangeLanguage;
using Covi.Features.Components.InfoView;
using Covi.Features.Controls.HybridWebView;
using Covi.Features.Shared;
using Covi.Resources;
using Covi.Services;
using Covi.Services.Http;
using Covi.Services.Http.UriHandlers;
using Prism.Navigation;
using ReactiveUI;

namespace Covi.Features.Chat
{
    /// <summary>
    /// The chat web page: gives it the account's token and language once loaded, shows the input when it asks,
    /// sends typed text into it and opens its outside links outside the app.
    /// </summary>
    public class ChatViewModel : PageViewModelBase, IInteractionChannelHandler
    {
        private readonly AccountStorage _accountStorage;
        private readonly LanguageService _languageService;
        /// <summary>
        /// The chat address is the server address followed by "pages/chat".
        /// </summary>
        private readonly string _chatUri = PlatformClient.ServerAddress + "pages/chat";
        private InteractionChannel _channel;
        private string _uri;
        private bool _isInputVisible;
        private string _inputText;
        private InfoViewModel _infoViewModel;

        public ChatViewModel(INavigationService navigationService, AccountStorage accountStorage, LanguageService languageService)
        {
            _accountStorage = accountStorage;
            _languageService = languageService;
            // The handler is built with the chat address, and OpenLink routes links through it.
            UriOpeningHandler = new UriOpeningHandler(_chatUri);
            SendCommand = ReactiveCommand.CreateFromTask(SendAsync);
            NavigateBackCommand = ReactiveCommand.CreateFromTask(() => navigationService.GoBackAsync());
            // Loading starts as soon as the view model is built, with no navigation parameters
            // needed.
            Load();
        }

        public UriOpeningHandler UriOpeningHandler { get; }

        public string Uri
        {
            get => _uri;
            private set => this.RaiseAndSetIfChanged(ref _uri, value);
        }

        public bool IsInputVisible
        {
            get => _isInputVisible;
            private set => this.RaiseAndSetIfChanged(ref _isInputVisible, value);
        }

        public string InputText
        {
            get => _inputText;
            set => this.RaiseAndSetIfChanged(ref _inputText, value);
        }

        public InfoViewModel InfoViewModel
        {
            get => _infoViewModel;
            private set => this.RaiseAndSetIfChanged(ref _infoViewModel, value);
        }

        public ReactiveCommand<Unit, Unit> SendCommand { get; }

        public ReactiveCommand<Unit, INavigationResult> NavigateBackCommand { get; }

        /// <summary>
        /// SendAsync and the apiReady reply both go through the channel stored here.
        /// </summary>
        public void Attach(InteractionChannel channel)
        {
            _channel = channel;
        }

        public void ApiReadyMessage()
        {
            IsBusy = false;
            // The task is discarded so that the ready handler returns at once.
            _ = SendApiReadyAsync();
        }

        public void SetInputVisible(bool isVisible)
        {
            IsInputVisible = isVisible;
        }

        public void OpenLink(string url)
        {
            UriOpeningHandler.OnUriOpen(new UriOpeningConfig(url));
        }

        public void SetErrorState()
        {
            IsBusy = false;
            IsInputVisible = false;
            // Hides the input and shows the error with a retry action that calls Load again.
            InfoViewModel = new InfoViewModel(Localization.Common_Error_Text, Load);
        }

        private void Load()
        {
            InfoViewModel = null;
            IsBusy = true;
            // Setting null first makes the following assignment a real change, because
            // RaiseAndSetIfChanged ignores an equal value; without it, a retry that uses the same
            // address would not reload the page.
            Uri = null;
            Uri = _chatUri;
        }

        private async Task SendApiReadyAsync()
        {
            var account = await _accountStorage.GetAsync();
            // When no account is stored the token is null; the language is the saved one, or null
            // if none was saved.
            await _channel.SendAsync(new { type = "apiReady", token = account?.Token, language = _languageService.SavedLanguage });
        }

        private async Task SendAsync()
        {
            var text = InputText;
            // Blank text or a missing channel sends nothing and leaves the typed text in place.
            if (string.IsNullOrWhiteSpace(text) || _channel == null)
            {
                return;
            }

            // The box is cleared before the send is awaited, so the text is sent exactly as it was
            // when the command ran.
            InputText = string.Empty;
            await _channel.SendAsync(new { type = "message", text });
        }
    }
}
