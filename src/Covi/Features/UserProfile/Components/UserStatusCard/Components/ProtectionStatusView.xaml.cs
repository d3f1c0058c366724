/*
 * Compiled XAML content view whose view model Prism's locator attaches when the view is
 * constructed.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.UserProfile.Components.UserStatusCard.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProtectionStatusView : ContentView
    {
        public ProtectionStatusView()
        {
            InitializeComponent();
            // Prism resolves the view model by naming convention and sets it as this view's
            // BindingContext.
            ViewModelLocator.SetAutowireViewModel(this, true);
        }
    }
}
