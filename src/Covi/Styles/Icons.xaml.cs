/*
 * A ResourceDictionary whose entries are defined in XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace Covi.Styles {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Icons : ResourceDictionary {
        public Icons() {
            // Loads the XAML-defined entries into this dictionary.
            InitializeComponent();
        }
    }
}
