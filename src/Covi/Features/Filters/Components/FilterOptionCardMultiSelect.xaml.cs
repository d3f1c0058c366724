/*
 * Code-behind for a XAML-defined content view; its constructor only loads the markup.
 */
using Xamarin.Forms;

namespace Covi.Features.Filters.Components
{
    public partial class FilterOptionCardMultiSelect : ContentView
    {
        public FilterOptionCardMultiSelect()
        {
            InitializeComponent();
        }
    }
}
