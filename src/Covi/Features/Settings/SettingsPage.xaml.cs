/*
 * Partial page class whose XAML is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace Covi.Features.Settings {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPage {
        public SettingsPage() {
            // Builds the controls declared in the page's XAML.
            InitializeComponent();
        }
    }
}
