/*
 * Loads the page's XAML layout and hides the navigation bar when hosted in a NavigationPage.
 */
using Xamarin.Forms;

namespace Covi.Features.ExpiredToken
{
    public partial class ExpiredTokenPage : ContentPage
    {
        public ExpiredTokenPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
