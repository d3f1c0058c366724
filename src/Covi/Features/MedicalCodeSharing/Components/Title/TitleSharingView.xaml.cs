/*
 * Code-behind for a Xamarin.Forms content view whose view model Prism attaches automatically.
 */
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.MedicalCodeSharing.Components.Title
{
    public partial class TitleSharingView : ContentView
    {
        public TitleSharingView()
        {
            // Prism's locator finds a matching view model and sets it as this view's binding
            // context.
            ViewModelLocator.SetAutowireViewModel(this, true);
            InitializeComponent();
        }
    }
}
