/*
 * Code-behind for a compiled XAML page; its constructor only builds the view the markup defines.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using d = System.Diagnostics.Debug;
namespace Covi.Features.Rumours
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RumoursPage : ContentPage
    {
        public RumoursPage()
        {
            InitializeComponent();
        }
    }
}
