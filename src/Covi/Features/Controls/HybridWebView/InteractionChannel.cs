/*
 * Bridges the app and a web page. Outgoing objects are serialized to camelCase JSON and handed to
 * the host; incoming page strings are parsed into a type and a URL and routed to the current
 * handler. Until SetHandler is given a handler, incoming messages have no effect.
 */
using System.Text.Json;
using System.Threading.Tasks;

namespace Covi.Features.Controls.HybridWebView
{
    /// <summary>
    /// JSON messages between the app and a web page: the page posts {"type": "showInput" | "hideInput" | "openLink", "url"},
    /// the app sends objects with a "type" that the page's window.receiveMessage reads.
    /// </summary>
    public class InteractionChannel
    {
        /// <summary>
        /// Web defaults give camelCase names and case-insensitive reads, so the page's "type" and
        /// "url" map to Type and Url.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        private readonly IInteractionChannelHost _host;
        private IInteractionChannelHandler _handler;

        public InteractionChannel(IInteractionChannelHost host)
        {
            _host = host;
        }

        public void SetHandler(IInteractionChannelHandler handler)
        {
            _handler = handler;
            // The handler receives this channel so it can send messages back; passing null leaves
            // the channel with no handler.
            _handler?.Attach(this);
        }

        public Task<bool> SendAsync(object message)
        {
            return _host.SendMessageAsync(JsonSerializer.Serialize(message, JsonOptions));
        }

        public void HandleMessage(string message)
        {
            PageMessage pageMessage;
            try
            {
                pageMessage = JsonSerializer.Deserialize<PageMessage>(message ?? string.Empty, JsonOptions);
            }
            catch (JsonException)
            {
                // Malformed JSON, including null or empty input, is ignored.
                return;
            }

            // Unknown or missing types, and a JSON null body, fall through with no action.
            switch (pageMessage?.Type)
            {
                case "showInput":
                    _handler?.SetInputVisible(true);
                    break;
                case "hideInput":
                    _handler?.SetInputVisible(false);
                    break;
                case "openLink":
                    _handler?.OpenLink(pageMessage.Url);
                    break;
            }
        }

        private class PageMessage
        {
            public string Type { get; set; }

            public string Url { get; set; }
        }
    }
}
