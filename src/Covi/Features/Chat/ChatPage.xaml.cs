/*
 * Hosts a chat hybrid web view and bridges it to the page's binding context. Messages from the web
 * view go through an InteractionChannel, whose handler is the binding context when it implements
 * IInteractionChannelHandler. Outgoing messages are sent to the web view on the main thread.
 * Navigation requests pass through the view model's URI handler, which can cancel them, and
 * finished navigations either signal API readiness or set an error state.
 */
namespace Covi.Features.Chat
{
    using System.Threading.Tasks;

    using Covi.Features.Controls.HybridWebView;
    using Covi.Services.Http.UriHandlers;

    using Xamarin.Forms;
    using Xamarin.Essentials;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatPage : IInteractionChannelHost
    {
        private readonly InteractionChannel _channel;

        public ChatPage()
        {
            this.InitializeComponent();
            this._channel = new InteractionChannel(this);

            this.hybridWebView.React = message => this._channel.HandleMessage(message); // hook directly to web view
            this.hybridWebView.Navigated += this.OnWebViewNavigated;
            this.hybridWebView.Navigating += this.OnWebViewNavigating;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // If the new binding context does not implement the handler interface, the channel is
            // given null.
            this._channel.SetHandler(this.BindingContext as IInteractionChannelHandler);
        }

        private void OnWebViewNavigating(object sender, WebNavigatingEventArgs e)
        {
            var config = new UriOpeningConfig(e.Url);
            (this.BindingContext as ChatViewModel)?.UriOpeningHandler.OnUriOpen(config);
            // With no ChatViewModel bound, Cancel keeps whatever value UriOpeningConfig starts
            // with.
            e.Cancel = config.Cancel;
        }

        private void OnWebViewNavigated(object sender, WebNavigatedEventArgs e)
        {
            switch (e.Result)
            {
                case WebNavigationResult.Success:
                    (this.BindingContext as IInteractionChannelHandler)?.ApiReadyMessage();
                    break;
                case WebNavigationResult.Failure:
                case WebNavigationResult.Timeout:
                    (this.BindingContext as ChatViewModel)?.SetErrorState();
                    break;
            }
        }

        /// <inheritdoc />
        public async Task<bool> SendMessageAsync(string message)
        {
            // The web view is a UI control, so a call from a background thread is dispatched to
            // the main thread first.
            if (MainThread.IsMainThread)
                return await this.hybridWebView.SendMessageAsync(message).ConfigureAwait(false);
            return await MainThread.InvokeOnMainThreadAsync(
                async () => await this.hybridWebView.SendMessageAsync(message)).ConfigureAwait(false);
        }
    }
}
