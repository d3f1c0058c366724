/*
 * Code-behind for a Xamarin.Forms page whose content is defined in XAML.
 */
using Xamarin.Forms;

namespace Covi.Features.Welcome
{
    public partial class WelcomePage : ContentPage
    {
        public WelcomePage()
        {
            // Builds the XAML-declared controls; nothing else runs on construction.
            InitializeComponent();
        }
    }
}
