/*
 * Code-behind that does nothing beyond building this content view's compiled XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Rumours.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AllowedRumours : ContentView
    {
        public AllowedRumours()
        {
            InitializeComponent();
        }
    }
}
