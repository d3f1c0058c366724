/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in XAML and compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.UserProfile.Components.EncryptionStatus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EncryptionStatusView : ContentView
    {
        public EncryptionStatusView()
        {
            // Builds the XAML-defined child elements; they are unavailable until this call runs.
            InitializeComponent();
        }
    }
}
