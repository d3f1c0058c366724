/*
 * Xamarin.Forms page with no logic of its own; its layout comes from XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Newsfeed
{
    public partial class NewsfeedPage : ContentPage
    {
        public NewsfeedPage()
        {
            // Builds the XAML-declared controls; must run before they are accessed.
            InitializeComponent();
        }
    }
}
