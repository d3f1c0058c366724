/*
 * Builds the share button view from compiled XAML and lets Prism's locator attach its view model
 * automatically.
 */
using Covi.Features.MedicalCodeSharing.ViewModels;
using Xamarin.Forms.Xaml;
using Prism.Mvvm;

namespace Covi.Features.MedicalCodeSharing.Components.ShareButton
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShareButtonView
    {
        public ShareButtonView()
        {
            // Turns on Prism autowiring before the XAML content is loaded.
            ViewModelLocator.SetAutowireViewModel(this, true);
            InitializeComponent();
        }
    }
}
