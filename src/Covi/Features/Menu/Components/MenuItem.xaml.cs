/*
 * Grid-based menu item whose compiled XAML markup is loaded by the constructor.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Menu.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuItem : Grid
    {
        public MenuItem() => InitializeComponent();
    }
}
