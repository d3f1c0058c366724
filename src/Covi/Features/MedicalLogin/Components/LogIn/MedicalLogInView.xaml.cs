/*
 * Code-behind for a Xamarin.Forms view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.MedicalLogin.Components.LogIn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicalLogInView : ContentView
    {
        public MedicalLogInView()
        {
            // Builds the XAML-defined children; without this the view stays empty.
            InitializeComponent();
        }
    }
}
