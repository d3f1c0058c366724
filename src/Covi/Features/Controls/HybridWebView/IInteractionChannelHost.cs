using System.Threading.Tasks;

namespace Covi.Features.Controls.HybridWebView
{
    /// <summary>
    /// Delivers a message into the web page.
    /// </summary>
    public interface IInteractionChannelHost
    {
        Task<bool> SendMessageAsync(string message);
    }
}
