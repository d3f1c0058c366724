/*
 * Code-behind for a Xamarin.Forms view whose layout is defined in compiled XAML.
 */
using FFImageLoading.Svg.Forms;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Rumours.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RestrictedRumours : ContentView
    {
        #region Construction

        public RestrictedRumours()
        {
            // Builds the XAML-defined layout; named elements are unset until this runs.
            InitializeComponent();
        }

        #endregion
    }
}
