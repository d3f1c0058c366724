/*
 * Code-behind for an XAML-compiled Xamarin.Forms page; its constructor only loads the markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Debugging
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeveloperToolsPage : ContentPage
    {
        public DeveloperToolsPage()
        {
            // Builds the XAML-declared controls; they are unavailable before this call.
            InitializeComponent();
        }
    }
}
