/*
 * Code-behind for a reusable Xamarin.Forms view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Components.InfoView
{
    [ XamlCompilation( XamlCompilationOptions.Compile ) ]
    public partial class InfoComponentView : ContentView
    {
        public InfoComponentView()
        {
            // Builds the view's content from its XAML markup.
            InitializeComponent();
        }
    }
}
