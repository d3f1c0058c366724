/*
 * Code-behind for a Grid-based menu item whose layout is compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Menu.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IconlessMenuItem : Grid
    {
        public IconlessMenuItem()
        {
            // Builds the child elements declared in the paired XAML.
            InitializeComponent();
        }
    }
}
