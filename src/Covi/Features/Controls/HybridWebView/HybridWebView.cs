/*
 * A WebView that pushes strings into the page by calling window.receiveMessage with the string
 * encoded as a JavaScript string literal; it also carries a React callback property.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Covi.Features.Controls.HybridWebView
{
    public class HybridWebView : WebView
    {
        public Action<string> React { get; set; }

        public async Task<bool> SendMessageAsync(string message)
        {
            // The message is passed as a quoted literal, not as raw script, so the page receives
            // it as a string.
            await EvaluateJavaScriptAsync($"window.receiveMessage({ToJsonString(message)})");
            // Returns true once evaluation completes; the script's result is not inspected.
            return true;
        }

        private static string ToJsonString(string value)
        {
            if (value == null)
            {
                return "null";
            }

            var builder = new StringBuilder("\"");
            foreach (var c in value)
            {
                switch (c)
                {
                    case '"': builder.Append("\\\""); break;
                    case '\\': builder.Append("\\\\"); break;
                    case '\n': builder.Append("\\n"); break;
                    case '\r': builder.Append("\\r"); break;
                    case '\t': builder.Append("\\t"); break;
                    default:
                        if (c < ' ' || c == '\u2028' || c == '\u2029' || c == '<')
                        {
                            builder.Append("\\u").Append(((int)c).ToString("x4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }
            }

            return builder.Append('"').ToString();
        }
    }
}
