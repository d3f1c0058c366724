/*
 * The shape of an info-page API response: a title, a logo address and the page text.
 */
namespace Covi.Features.AboutUs
{
    public class InfoContent
    {
        public string Title { get; set; }

        public string LogoLink { get; set; }

        public string Text { get; set; }
    }
}
