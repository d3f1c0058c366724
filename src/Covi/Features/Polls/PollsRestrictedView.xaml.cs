/*
 * Code-behind for a XAML content view; the constructor only loads its markup.
 */
using Covi.Features.Polls.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Polls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PollsRestrictedView : ContentView
    {
        public PollsRestrictedView()
        {
            // Builds the XAML-declared controls; without it the view stays empty.
            InitializeComponent();
        }
    }
}
