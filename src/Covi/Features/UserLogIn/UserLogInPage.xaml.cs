/*
 * Code-behind for a content page whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.UserLogIn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserLogInPage : ContentPage
    {
        public UserLogInPage()
        {
            // Builds the controls declared in the XAML before the page can use them.
            InitializeComponent();
        }
    }
}
