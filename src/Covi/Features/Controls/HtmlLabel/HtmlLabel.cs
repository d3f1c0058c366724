/*
 * A Label whose text is rendered as HTML from construction.
 */
using Xamarin.Forms;

namespace Covi.Features.Controls.HtmlLabel
{
    public class HtmlLabel : Label
    {
        public HtmlLabel()
        {
            TextType = TextType.Html;
        }
    }
}
