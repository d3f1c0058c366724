/*
 * Xamarin.Forms page whose layout comes from its paired XAML markup.
 */
using Xamarin.Forms;

namespace Covi.Features.PrivacyPolicy
{
    public partial class PrivacyPolicyPage : ContentPage
    {
        public PrivacyPolicyPage()
        {
            // Builds the XAML-declared content; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
