/*
 * Code-behind for a compiled XAML content view whose only work is loading its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.MedicalChangeStatus
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MedicalChangeStatusView : ContentView
    {
        public MedicalChangeStatusView()
        {
            // Builds the elements declared in the paired XAML; without this call the view stays
            // empty.
            InitializeComponent();
        }
    }
}
