/*
 * A Xamarin.Forms ContentPage whose layout comes from XAML compiled at build time.
 */
using Covi.Features.UserProfile.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.UserProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfilePage : ContentPage
    {
        public UserProfilePage()
        {
            // Builds the XAML-defined controls; without this call the page shows nothing.
            InitializeComponent();
        }
    }
}
