/*
 * Shows the privacy policy text that the shared info page base fetches from
 * api/info/privacy-policy, with its own load error text.
 */
using Covi.Features.AboutUs;
using Covi.Features.PrivacyPolicy.Resources;
using Covi.Services.Http;

namespace Covi.Features.PrivacyPolicy
{
    public class PrivacyPolicyViewModel : InfoPageViewModel
    {
        public PrivacyPolicyViewModel(PlatformClient client)
            : base(client, "api/info/privacy-policy", nameof(PrivacyPolicyText), Localization.PrivacyPolicy_LoadError_Text)
        {
        }

        public string PrivacyPolicyText => Text;
    }
}
