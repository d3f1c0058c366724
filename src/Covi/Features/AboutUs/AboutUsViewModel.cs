/*
 * The about-us info page loads its content from the about-us API path and shows the text under its
 * own property name.
 */
using Covi.Features.AboutUs.Resources;
using Covi.Services.Http;

namespace Covi.Features.AboutUs
{
    public class AboutUsViewModel : InfoPageViewModel
    {
        public AboutUsViewModel(PlatformClient client)
            : base(client, "api/info/about-us", nameof(AboutUsText), Localization.AboutUs_LoadError_Text)
        {
        }

        public string AboutUsText => Text;
    }
}
