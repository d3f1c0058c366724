/*
 * Filters screen page whose XAML is compiled at build time and whose view model Prism wires
 * automatically.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Filters
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FiltersPage : ContentPage
    {
        public FiltersPage()
        {
            InitializeComponent();
            Prism.Mvvm.ViewModelLocator.SetAutowireViewModel(this, true);
        }
    }
}
