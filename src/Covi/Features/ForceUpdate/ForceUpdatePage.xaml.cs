/*
 * Loads this page's XAML layout and hides the bar a NavigationPage would otherwise show above it.
 */
using Covi.Features.ForceUpdate;
using Xamarin.Forms;

namespace Covi.Features.ForceUpdate
{
    public partial class ForceUpdatePage : ContentPage
    {
        public ForceUpdatePage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
