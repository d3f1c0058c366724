namespace Covi.Features.Controls.HybridWebView
{
    /// <summary>
    /// Reacts to the web page: its load, and the messages it posts through an <see cref="InteractionChannel"/>.
    /// </summary>
    public interface IInteractionChannelHandler
    {
        void Attach(InteractionChannel channel);

        void ApiReadyMessage();

        void SetInputVisible(bool isVisible);

        void OpenLink(string url);
    }
}
