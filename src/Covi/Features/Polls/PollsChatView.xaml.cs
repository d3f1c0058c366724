/*
 * Code-behind that only builds the compiled XAML layout of this content view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Polls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PollsChatView : ContentView
    {
        public PollsChatView()
        {
            InitializeComponent();
        }
    }
}
