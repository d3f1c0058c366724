/*
 * Code-behind for a Xamarin.Forms view whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Settings.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LanguageSettingsItemView : ContentView
    {
        public LanguageSettingsItemView()
        {
            // Builds the XAML-defined children; named elements are unset until this runs.
            InitializeComponent();
        }
    }
}
