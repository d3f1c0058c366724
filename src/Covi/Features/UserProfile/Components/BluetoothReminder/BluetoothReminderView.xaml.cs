/*
 * Code-behind for a XAML-compiled content view that only loads its declared layout when
 * constructed.
 */
using Covi.Features.UserProfile.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.UserProfile.Components.BluetoothReminder
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BluetoothReminderView : ContentView
    {
        public BluetoothReminderView()
        {
            // Builds the XAML-declared controls; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
