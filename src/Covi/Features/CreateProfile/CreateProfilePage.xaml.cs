/*
 * Code-behind for a compiled XAML page that builds its controls in the constructor and has Prism
 * clear the navigation stack when it is navigated to.
 */
using Covi.Behaviors;
using Covi.Features.Components;
using Covi.Features.CreateProfile.Resources;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Prism.Navigation;
using ReactiveUI;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.CreateProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CreateProfilePage : ContentPage, INavigationPageOptions
    {
        public CreateProfilePage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returning true makes Prism drop earlier pages, so back navigation cannot reach them.
        /// </summary>
        public bool ClearNavigationStackOnNavigation => true;
    }
}
