/*
 * Code-behind for a XAML content page that is shown without a navigation bar.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Maintenance
{
    public partial class MaintenancePage : ContentPage
    {
        public MaintenancePage()
        {        
            InitializeComponent();
            // This only has an effect when the page is hosted inside a NavigationPage.
            NavigationPage.SetHasNavigationBar(this, false);
        }
    }
}
