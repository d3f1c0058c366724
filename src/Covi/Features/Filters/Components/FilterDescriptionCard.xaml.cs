/*
 * Code-behind for a Xamarin.Forms view whose layout comes from build-time-compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Filters.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterDescriptionCard : ContentView
    {
        public FilterDescriptionCard()
        {
            // Builds the XAML-declared children; they stay unavailable until this runs.
            InitializeComponent();
        }
    }
}
