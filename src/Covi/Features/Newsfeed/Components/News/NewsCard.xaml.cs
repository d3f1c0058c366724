/*
 * Code-behind for a XAML-compiled view that only loads its declared markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Covi.Features.Newsfeed.Components.News
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsCard : ContentView
    {
        public NewsCard()
        {
            // Without this call, the XAML content never appears.
            InitializeComponent();
        }
    }
}
