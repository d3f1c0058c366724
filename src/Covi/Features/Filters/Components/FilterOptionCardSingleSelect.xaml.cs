/*
 * Code-behind for a content view compiled from XAML; its constructor only loads that markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Filters.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterOptionCardSingleSelect : ContentView
    {
        public FilterOptionCardSingleSelect()
        {
            InitializeComponent();
        }
    }
}
